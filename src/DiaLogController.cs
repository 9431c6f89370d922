/*
 * Drives a shop dialog. Opening it pauses a running game; closing it plays a click, resumes a
 * paused game and destroys the dialog; purchase buttons map by their object name to Soomla store
 * purchases.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;

public class DiaLogController : MonoBehaviour {

	private const string SKU = "sku";
	
	private bool _isInitialized = false;
	private string _label=string.Empty;

	// Use this for initialization
	void Start () {
		// Only a running game is switched to pause, but closeDialog resumes any paused state,
		// whether or not this dialog set it.
		if (GamePublic.currentState == GamePublic.GameState.GameRunning) {
			GamePublic.currentState=GamePublic.GameState.GamePause;
		}
	}
	

	public void closeDialog(){
		AudioClip click = Resources.Load ("Sound/click",typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		if (GamePublic.currentState == GamePublic.GameState.GamePause) {
			GamePublic.currentState=GamePublic.GameState.GameRunning;
		}
		Destroy (gameObject);
	} 

	public void BuyStarted(){
		AudioClip click = Resources.Load ("Sound/click",typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
	}
	public void buyCoins(){
		Debug.Log ("Click buy.................");
		AudioClip click = Resources.Load ("Sound/click",typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		// UIButton.current is the NGUI button whose click invoked this handler, so its GameObject
		// name picks the pack; a name that matches nothing buys nothing and is only logged.
		string name=UIButton.current.name;
		if (name == "coins500") {
			StoreInventory.BuyItem(Mysoomla.PACK_500COINS.ItemId);
		}else if(name=="coins2000"){
			StoreInventory.BuyItem(Mysoomla.PACK_2000COINS.ItemId);
		}else if(name=="coins4000"){
			StoreInventory.BuyItem(Mysoomla.PACK_4000COINS.ItemId);
		}else if(name=="coins10000"){
			StoreInventory.BuyItem(Mysoomla.PACK_10000COINS.ItemId);
		}else if(name=="pack1"){
			StoreInventory.BuyItem(Mysoomla.PACK1.ItemId);
		}else if(name=="pack2"){
			StoreInventory.BuyItem(Mysoomla.PACK2.ItemId);
		}else if(name=="gems5"){
			Debug.Log ("Click buy............5gemss.....");
			StoreInventory.BuyItem(Mysoomla.PACK_5GEMS.ItemId);
		}else if(name=="gems20"){
			StoreInventory.BuyItem(Mysoomla.PACK_20GEMS.ItemId);
		}else if(name=="gems40"){
			StoreInventory.BuyItem(Mysoomla.PACK_40GEMS.ItemId);
		}else if(name=="gems100"){
			StoreInventory.BuyItem(Mysoomla.PACK_100GEMS.ItemId);
		}
		Debug.Log (name);
	}
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Only logs that a restore ran; the success flag is not inspected.
	/// </summary>
	private void onTransactionsRestored(bool success) {
		Debug.Log("Transactions restored.");
	}

}
