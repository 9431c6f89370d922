/*
 * Drives one stock slot that can be selected, bought, and then runs a restock countdown shown on
 * its child progress bar. Selecting or deselecting flips a highlight object and, when the slot
 * sits directly under an object named "StockPanel", asks that panel's StockPanelController to
 * recompute the total price. BuyItem starts the countdown with the slow or fast duration from
 * GamePublic and flips the selection. When the countdown ends, Update refills the food item that
 * shares this slot's tag and may switch off the restock button. setDisableItem strips the slot
 * down to its progress bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class StockItemManager : MonoBehaviour {

	/// <summary>
	/// Chooses which GamePublic duration BuyItem loads: kTimeSlow reads time_buy_slow, kTimeFast
	/// reads time_buy_fast.
	/// </summary>
	public enum kTypeTimeMode{
		kTimeSlow = 0,
		kTimeFast = 1
	};
	UIProgressBar progressBar;
	public int price;
	public bool isSelect;
	public GameObject select_item_Object;
	/// <summary>
	/// timeLeft falls each frame while isBuy is set; timeBuy keeps the starting duration so Update
	/// can turn the remainder into a bar fraction.
	/// </summary>
	float timeLeft;
	float timeBuy;
	bool isBuy;
	public bool isDisableItem;

	// Use this for initialization
	void Start () {
		isBuy = false;
		isSelect = false;

		progressBar = this.gameObject.transform.FindChild("Progress Bar").gameObject.GetComponent<UIProgressBar>();
	}

	/// <summary>
	/// StockPanelController.Start calls this for dock items whose tag is not an active food in the
	/// level; the kept "Progress Bar" child keeps the reference taken in Start usable.
	/// </summary>
	public void setDisableItem(){
		Debug.Log("set Disable ITEM true:"+this.gameObject.name);
		foreach(Transform t in this.gameObject.transform){
			if(t.gameObject.name != "Progress Bar"){
				Destroy(t.gameObject);
			}
		}
		isDisableItem = true;
	}

	public void BuyItem(kTypeTimeMode timemode){

		if (timemode == kTypeTimeMode.kTimeSlow) {
			timeLeft = GamePublic.time_buy_slow;
		} else {
			timeLeft = GamePublic.time_buy_fast;

		}
		timeBuy = timeLeft;
		isBuy = true;
		// Buyers only call this for selected items, so the flip deselects the item and refreshes
		// the panel total.
		toggleSelectItem();
	}

	public void toggleSelectItem(){
		AudioClip effectClip = Resources.Load ("Sound/Click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (effectClip);
		// A disabled item still plays the click sound; only the selection change and the total
		// update are skipped.
		if (isDisableItem)
			return;
		if (!isSelect) {
			isSelect = true;
			select_item_Object.SetActive(true);
		} else {
			isSelect = false;
			select_item_Object.SetActive(false);
		}

		if(this.gameObject.transform.parent.gameObject.name == "StockPanel"){
			StockPanelController stockController = this.gameObject.transform.parent.gameObject.GetComponent<StockPanelController>();
			stockController.updateContent();
		}
	}

	// Update is called once per frame
	void Update () {
		if (isBuy == true) {
			// The countdown only runs while isBuy is set, and it clears that flag when it reaches
			// zero, so each purchase finishes once.
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0.0F){
				isBuy = false;
				progressBar.value = 0;
				timeLeft = 0;

				bool isAnyFoodLow = false;
				GameObject food = GameObject.Find("UI Root/Camera/Panel/Food");
				GameObject foodItem = food.transform.FindChild(this.gameObject.tag).gameObject;
				if(foodItem){
					FoodItemManager foodItemSrc = foodItem.GetComponent<FoodItemManager>();
					foodItemSrc.activeAllItem();
				}
				List<string> foodItemList = GamePublic.activeFoodInlevel();
				// The loop stops at the first active food with one or fewer active pieces, which
				// counts as low.
				foreach(string str in foodItemList){
					GameObject checkFood = food.transform.FindChild(str).gameObject;
					if(checkFood){
						FoodItemManager checkFoodItem = checkFood.GetComponent<FoodItemManager>();
						if(checkFoodItem.getActiveChildCount() <= 1){
							isAnyFoodLow = true;
							Debug.Log(checkFood.name+": is less than 1 peace");
							break;
						}
					}
				}
				Debug.Log ("active button restock: "+isAnyFoodLow);
				// The restock button is switched off only when no active food is low and help mode
				// is off; otherwise its state is left alone.
				if(isAnyFoodLow == false && PlayGameController.isHelp == false){
					PlayGameController playGameController = GameObject.Find("PlayGameController").GetComponent<PlayGameController>();
					playGameController.activeButtonRestock(false);
				}
			}else{
				// With a slow buy of 10 s and timeLeft 4, the bar shows 0.6.
				progressBar.value = 1-timeLeft / timeBuy;
			}
		}
	}
}
