/*
 * Drives one power item in a city's shop. A saved bool for each city and type pair marks the item
 * unlocked, and the item's texture shows that state. A select toggle lets one locked item be
 * picked. Start reads the flag, and buyItem writes it and reads it back.
 */
using UnityEngine;

public class ShopItemManager : MonoBehaviour {
	public GameObject tg_normal;
	public GameObject tg_select;
	public bool isSelectItem;
	public bool isEnable;
	public string cityID;
	public string typeID;
	public  Texture disableTexture;
	public  Texture enableTexture;
	public string price;
	public string priceString;

	// Use this for initialization
	void Start () {
		checkEnable ();

	}
	/// <summary>
	/// Only items of an active city are refreshed; others keep their current flag and texture. With
	/// no saved key, the item counts as locked.
	/// </summary>
	public void checkEnable(){
		if (GamePublic.isActiveCity(cityID) ){
			isEnable = false;
			if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=unlockPower"+cityID+"type"+typeID)){
				isEnable = ES2.Load<bool> (GamePublic.sceneObjectFile+"?tag=unlockPower"+cityID+"type"+typeID);
			}
				
			UITexture texture =this.gameObject.transform.Find ("Texture").gameObject.GetComponent<UITexture> ();
			if (isEnable ) {
				texture.mainTexture =enableTexture;
			} else {
				texture.mainTexture =disableTexture;
			}
			
		}
	}
	/// <summary>
	/// Returns the saved unlocked flag for this city and type, or false when none is stored.
	/// </summary>
	public bool canBuy() {
		if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=unlockPower"+cityID+"type"+typeID)){
			return ES2.Load<bool> (GamePublic.sceneObjectFile+"?tag=unlockPower"+cityID+"type"+typeID);
		}
		return false;
	
	}
	/// <summary>
	/// Marks the item enabled in memory only. Nothing is saved, so a later checkEnable falls back
	/// to the stored flag.
	/// </summary>
	public void setActiveFirst (){
		isEnable = true;

		UITexture texture =this.gameObject.transform.Find ("Texture").gameObject.GetComponent<UITexture> ();
		if (isEnable ) {
			texture.mainTexture =enableTexture;
		} else {
			texture.mainTexture =disableTexture;
		}
	}
	public void buyItem(){

		ES2.Save(true,GamePublic.sceneObjectFile+"?tag=unlockPower"+cityID+"type"+typeID);
		// The texture is refreshed only for an active city, since checkEnable skips the others.
		checkEnable ();
	}

	// Update is called once per frame
	void Update () {}
	public void disableSelect (){
		isSelectItem = false;
		tg_select.SetActive (false);
	}

	public void toggleSelect(){
		if (!GamePublic.isActiveCity(cityID) ){
			return;
		}
		if (isSelectItem) {
			isSelectItem = false;
			tg_select.SetActive (false);
		}
		else {
			// Enabled items can't be selected. A locked one first clears every tagged item, itself
			// included, so at most one tagged item stays selected.
			if (!isEnable) {
				GameObject[] listPowerObject = GameObject.FindGameObjectsWithTag ("PowerPanelItem");
				
				
				foreach (GameObject po in listPowerObject) {
					ShopItemManager sm = po.GetComponent<ShopItemManager> ();
					if (sm != null) {
						sm.disableSelect ();
					}
				}
				
				isSelectItem = true;
				tg_select.SetActive (true);
			}
		}
	}
    
}
