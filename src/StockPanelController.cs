/*
 * Runs the sliding stock panel: it lists the dock items, totals the prices of the selected ones
 * and buys them. Start disables dock items whose tag is not an active food in the level, then
 * finds the dock items and the buy3 button by scene path. Each frame Update enables or disables
 * those buttons according to help mode and the current help step, and closes the panel once the
 * game is over. The panel opens and closes by tweening its local y between endY and startY. Both
 * buy methods start a countdown on each selected item, charge its price through addCoin and close
 * the panel; the fast buy also costs one gem.
 */
using UnityEngine;
using System.Collections.Generic;

public class StockPanelController : MonoBehaviour {

	public bool isExpand = false;
	float startY;
	float endY;
	public UILabel totalPriceLabel;
	public PlayGameController playGameController;

	public GameObject dockItem1;
	public GameObject dockItem2;
	public GameObject dockItem3;
	public GameObject dockItem4;
	public GameObject buy1;
	public GameObject buy2;
	public GameObject buy3;
	// Use this for initialization
	void Start () {
		// startY is the closed local y and endY the open one; both tweens keep the current x.
		startY = -628f;
		endY = -269.4f;
		isExpand = false;
		List<string> foodIngredient = GamePublic.activeFoodInlevel();
		foreach(Transform t in this.gameObject.transform){
			if(t.gameObject.name.StartsWith("DockItem") && foodIngredient.Contains(t.gameObject.tag) == false){
				StockItemManager stockItem = t.gameObject.GetComponent<StockItemManager>();
				stockItem.setDisableItem();
			}
		}

		// These lookups run after the disable loop and replace whatever was assigned to the public
		// fields.
		dockItem1 = GameObject.Find("UI Root/Camera/Panel/StockPanel/DockItem1");
		dockItem2 = GameObject.Find("UI Root/Camera/Panel/StockPanel/DockItem2");
		dockItem3 = GameObject.Find("UI Root/Camera/Panel/StockPanel/DockItem3");
		dockItem4 = GameObject.Find("UI Root/Camera/Panel/StockPanel/DockItem4");

		buy3 = GameObject.Find("UI Root/Camera/Panel/StockPanel/BigDockItem/Buy3");
	}

	public void Update(){

		// In help mode all five buttons are disabled every frame, then step 15 re-enables only
		// dockItem1 and step 16 only buy3; outside help mode all five are enabled every frame.
		if(PlayGameController.isHelp){
			dockItem1.GetComponent<UIButton>().isEnabled = false;
			dockItem2.GetComponent<UIButton>().isEnabled = false;
			dockItem3.GetComponent<UIButton>().isEnabled = false;
			dockItem4.GetComponent<UIButton>().isEnabled = false;
			buy3.GetComponent<UIButton>().isEnabled = false;
			if(playGameController.helpb == 15){
				dockItem1.GetComponent<UIButton>().isEnabled = true;
			}else if(playGameController.helpb == 16){
				buy3.GetComponent<UIButton>().isEnabled = true;
			}
		}else{
			dockItem1.GetComponent<UIButton>().isEnabled = true;
			dockItem2.GetComponent<UIButton>().isEnabled = true;
			dockItem3.GetComponent<UIButton>().isEnabled = true;
			dockItem4.GetComponent<UIButton>().isEnabled = true;
			buy3.GetComponent<UIButton>().isEnabled = true;
		}

		if(GamePublic.currentState == GamePublic.GameState.GameOver){
			hiddenDialog();
		}
	}

	public void hiddenDialog(){
		// While help mode is on and the step is below 17, this returns early and the panel stays
		// where it is, even on game over.
		if(PlayGameController.isHelp && playGameController.helpb < 17){
			return;
		}
		isExpand = false;
		// The tween starts from the current local position and moves over 0.3 s; the two-argument
		// Vector3 sets z to 0.
		TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.3f, this.gameObject.transform.localPosition);
		tween.to = new Vector3(this.gameObject.transform.localPosition.x, startY);
		tween.AddOnFinished(this.onFinishAnimation);
	}

	public void toggleDialog(){
		// Opening or closing is allowed outside help mode, or during help steps 14 and 16, and in
		// either case only while the game is running.
		if ((PlayGameController.isHelp && (playGameController.helpb == 14 || playGameController.helpb == 16)) || !PlayGameController.isHelp) {
			if (GamePublic.currentState == GamePublic.GameState.GameRunning) {
				if (isExpand) {
					hiddenDialog();
				} else {
					isExpand = true;
					TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.3f, this.gameObject.transform.localPosition);
					tween.AddOnFinished(this.onFinishAnimation);
					tween.to = new Vector3(this.gameObject.transform.localPosition.x, endY);
					if (playGameController.helpb == 14) {
						playGameController.nextHelp();
					}
				}
			}
		}
	}	

	public void buySlow(){
		Debug.Log("buy slow");
		int totalcost = 0;
		// Every direct child with a StockItemManager counts here, with no food-tag check; for
		// example, selected items priced 5 and 8 give addCoin(-13).
		foreach (Transform child in this.gameObject.transform) {
			StockItemManager itemManager = child.gameObject.GetComponent<StockItemManager>();
			if(itemManager && itemManager.isSelect){
				itemManager.BuyItem(StockItemManager.kTypeTimeMode.kTimeSlow);
				totalcost += itemManager.price;
			}
		}
		playGameController.addCoin(-totalcost);
		hiddenDialog();
	}

	public void buyFastWithCoin(){
		Debug.Log("buy fast");
		double totalcost = 0;
		if (PlayGameController.isHelp == false) {
			// One gem pays for the whole selection however many items it holds, on top of their
			// coin prices.
			if(GamePublic.getGems() >= 1){
				foreach (Transform child in this.gameObject.transform) {
					if(checkisFoodItem(child.gameObject)){
						StockItemManager itemManager = child.gameObject.GetComponent<StockItemManager>();
						if(itemManager.isSelect){
							itemManager.BuyItem(StockItemManager.kTypeTimeMode.kTimeFast);
							totalcost += (itemManager.price);
						}
					}
				}
				playGameController.addCoin((int)(-totalcost));
				GamePublic.addGems(-1);
			}else{
				playGameController.addCoin((int)(-totalcost));
				// Without a gem nothing is bought; the popup is placed under the main panel, and
				// its scale and position are reset so it shows centred at normal size.
				GameObject goPopup = Instantiate(Resources.Load("Prefab/PopupOverGems"), Vector3.zero,Quaternion.identity) as GameObject;
				GameObject panel = GameObject.Find("UI Root/Camera/Panel");
				goPopup.transform.parent = panel.transform;
				goPopup.SetActive(true);
				goPopup.transform.localScale = Vector3.one;
				goPopup.transform.localPosition = Vector3.zero;
			}

			hiddenDialog();
		} else {
			// In help mode nothing is bought; the tutorial advances and the panel closes, subject
			// to hiddenDialog's own help check.
			playGameController.nextHelp();
			hiddenDialog();
		}
	}

	bool checkisFoodItem(GameObject foodItem){
		// Only children whose tag appears in GamePublic.foodItem() are treated as stock items by
		// the fast buy and the price total.
		if (GamePublic.foodItem ().Contains (foodItem.tag)) {
			return true;
		}

		return false;
	}

	void onFinishAnimation(){
	}

	public void updateContent(){
		Debug.Log("update content");
		int totalPrice = 0;
		foreach (Transform child in this.gameObject.transform) {
			if(checkisFoodItem(child.gameObject)){
				StockItemManager itemManager = child.gameObject.GetComponent<StockItemManager>();
				if(itemManager.isSelect){
					totalPrice += itemManager.price;
				}
			}
		}
		// With selected items priced 5 and 8 the label reads "$13".
		totalPriceLabel.text = string.Format ("${0}", totalPrice);

		if (PlayGameController.isHelp) {
			// At help step 15, the first selection change moves the tutorial forward.
			if(playGameController.helpb == 15){
				playGameController.nextHelp();
			}
		}
	}
}
