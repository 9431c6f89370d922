/*
 * Runs a confirmation popup for paid actions. Opening it pauses the game and fills its title and
 * price from the clicked button's name. Buying charges coins or gems for the current shop item.
 * Closing plays a click, then either resumes play or advances help, and destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfirmPopupControler : MonoBehaviour {
	public UILabel title;
	public UILabel price;
	public GameObject iconCoin, iconGem;

	private static Dictionary<string, int> bg;


	void Start () {
	}
	
	void Update () {
		
	}
	//close popup
	public void closePopup()
	{
		AudioClip clip_click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip_click);
		if (GameObject.Find("PlayGameController") != null){
			PlayGameController playgameController = GameObject.Find ("PlayGameController").GetComponent<PlayGameController>();
			// In help mode at step 15 or later, the tutorial advances instead of resuming.
			// Otherwise a pause set when the popup opened is lifted.
			if(PlayGameController.isHelp && playgameController.helpb >= 15){
				playgameController.nextHelp ();
			} else if (GamePublic.currentState == GamePublic.GameState.GamePause){
				playgameController.GameResume ();
			}
		}
		Destroy(this.gameObject);
	}
	//show popup confirmation
	public void showConfirmtionPopup(GameObject btnClicked)
	{
		GamePublic.currentState = GamePublic.GameState.GamePause;
		GameObject popupConfirm = (GameObject) Instantiate(Resources.Load("Prefab/ConfirmPopupGameplay"),  Vector3.one, Quaternion.identity);
		GameObject labelName = popupConfirm.transform.FindChild("LabelName").gameObject;
		UILabel lbTitle = labelName.GetComponent<UILabel>();
		GameObject labelPrice = popupConfirm.transform.FindChild ("LabelPrice").gameObject;
		UILabel lbPrice = labelPrice.GetComponent<UILabel>();
		// A button name that matches no case leaves the prefab's default label text.
		switch(btnClicked.transform.name)
		{
			case "BtnFreeeze":
				lbTitle.text = "Freeze clients patience for 5 secs.";
				lbPrice.text = "1";
				break;
			case "BtnRestock":
				lbTitle.text = "Restock all your food ingredients.";
				lbPrice.text = "2";
				break;
			case "FastMaker":
				lbTitle.text = "Sever all of client instantly.";
				lbPrice.text = "3";
				break;
		}
		// The popup goes under whichever object named Panel that Find returns first.
		GameObject panelRoot = GameObject.Find ("Panel");
		popupConfirm.transform.parent = panelRoot.transform;
		popupConfirm.transform.localScale = Vector3.one;
		popupConfirm.transform.localPosition = Vector3.one;
		popupConfirm.SetActive(true);
	}
	//buy item for upgrade
	public void BuyItemUpgrade()
	{
		AudioClip clip_click = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (clip_click);
		// A price string starts with a one-letter currency tag followed by the amount. For
		// example, "c50" gives currency c and price 50, and any tag other than c is treated as
		// gems.
		string currency = GamePublic.shopItemManager.price.Substring (0, 1);
		int price = int.Parse(GamePublic.shopItemManager.price.Substring (1, (GamePublic.shopItemManager.price.Length - 1)));
		
		if (currency == "c") {
			if (GamePublic.getCoins () >= price) {
				AudioClip clip_click_coin = Resources.Load ("Sound/coin_purchase_upgrade", typeof(AudioClip)) as AudioClip;
				NGUITools.PlaySound (clip_click_coin);
				GamePublic.addCoins (-price);
				GamePublic.shopItemManager.buyItem();
			} else {
				// With too few coins the coin shop opens instead, and the popup still closes
				// below.
				GamePublic.openCoinPanel ();
			}
		} else {
			if (GamePublic.getGems () >= price) {
				AudioClip clip_click_coin = Resources.Load ("Sound/coin_purchase_upgrade", typeof(AudioClip)) as AudioClip;
				NGUITools.PlaySound (clip_click_coin);
				GamePublic.addGems (-price);
				GamePublic.shopItemManager.buyItem();
			} else {
				GamePublic.openGemPanel ();
			}
		}
		// Closing runs after every purchase attempt, so a pause set on opening is lifted whether
		// or not the buy succeeded.
		closePopup();
	}
}
