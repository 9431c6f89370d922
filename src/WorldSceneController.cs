/*
 * Runs the world map scene. On start it may show a full-screen ad, saves default image keys for
 * ten slots where they are missing, then refreshes the city buttons. updateState gives unlocked
 * cities the play sprite and gives the sale sprite to each locked city that directly follows an
 * unlocked one. startPlay opens a stage panel for an unlocked city or an unlock dialog for a
 * locked one. The video handlers pause background music while a rewarded ad plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WorldSceneController : MonoBehaviour {

	public GameObject panel;
	public GameObject sound;

	void Start () {
		// Random.Range with int arguments excludes the upper bound, so this yields 0 or 1 and
		// shows an ad on about half of scene starts.
		if(Random.Range(0,2) == 0) {
			GamePublic.showRandomFullScreenAds();
		}
		// Writes defaults only where a key is missing, so saved values are kept. The lvl1 check
		// guards all seven level keys: for i = 3, lvl1 through lvl7 table 3 are written only if
		// lvl1_imageTable3 is absent.
		for(int i = 1 ; i <= 10 ; i ++) {
			if(!ES2.Exists(GamePublic.sceneObjectFile + "?tag=lvl1_imageTable" + i)) {
				ES2.Save("lvl1_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl1_imageTable" + i);
				ES2.Save("lvl2_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl2_imageTable" + i);
				ES2.Save("lvl3_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl3_imageTable" + i);
				ES2.Save("lvl4_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl4_imageTable" + i);
				ES2.Save("lvl5_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl5_imageTable" + i);
				ES2.Save("lvl6_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl6_imageTable" + i);
				ES2.Save("lvl7_tb" + i,GamePublic.sceneObjectFile + "?tag=lvl7_imageTable" + i);
			}
			if(!ES2.Exists(GamePublic.sceneObjectFile + "?tag=imageSmallTable" + i)) {
				ES2.Save("st" + i,GamePublic.sceneObjectFile + "?tag=imageSmallTable" + i);
			}
			if(!ES2.Exists(GamePublic.sceneObjectFile + "?tag=imagePlate" + i)) {
				ES2.Save("p" + i,GamePublic.sceneObjectFile + "?tag=imagePlate" + i);
			}
			if(!ES2.Exists(GamePublic.sceneObjectFile + "?tag=imageSmallBowl" + i)) {
				ES2.Save("sb" + i,GamePublic.sceneObjectFile + "?tag=imageSmallBowl" + i);
			}
			if(!ES2.Exists(GamePublic.sceneObjectFile + "?tag=imageLargerBowl" + i)) {
				ES2.Save("lb" + i,GamePublic.sceneObjectFile + "?tag=imageLargerBowl" + i);
			}
		}
		updateState();
	}

	private void OnEnable() {
	}
	private void OnDisable() {
	}
	private void alertButtonClickedEvent(string positiveButton) {
		Debug.Log("alertButtonClickedEvent: " + positiveButton);
	}
	public void openWaitting123() {
		GameObject panel = GameObject.Find("UI Root/Camera/Panel");
		// Setting transform.parent keeps the world placement, so local position and scale are
		// reset afterwards to center the popup at unit scale in the panel.
		GameObject comingSoon = Instantiate(Resources.Load("Prefab/ComingSoon"),Vector3.one,Quaternion.identity) as GameObject;
		comingSoon.transform.parent = panel.transform;
		comingSoon.SetActive(true);
		comingSoon.transform.localPosition = Vector3.zero;
		comingSoon.transform.localScale = Vector3.one;
	}

	public void updateState() {
		Debug.Log("update State");
		GameObject[] arrObj = GameObject.FindGameObjectsWithTag("CityItem");
		foreach(GameObject item in arrObj) {
			CityItemManager itemManager = item.GetComponent<CityItemManager>();
			int iid = 1;
			int nextId = iid;
			// int.TryParse sets iid to 0 when cityID isn't a number, replacing the 1 above.
			int.TryParse(itemManager.cityID,out iid);
			// For a locked city nextId stays 1, which the check below skips. setUnlockButtonImage
			// with false changes nothing, so locked items keep their current look.
			if(! GamePublic.isActiveCity(iid.ToString())) {
				itemManager.isAvaiableCity = false;
				setUnlockButtonImage(item);
			} else {
				nextId = iid + 1;
				itemManager.isAvaiableCity = true;
				setUnlockButtonImage(item,true);
			}
			// Example: cities 1 and 2 unlocked, 3 locked. Item 2 gives nextId 3, which is
			// inactive, so item 3 gets the sale sprite. Item 1 gives nextId 2, which is active, so
			// nothing happens.
			if(GamePublic.isActiveCity(nextId.ToString()) == false && nextId != 1) {
				// Enable Animation
				foreach(GameObject item2 in arrObj) {
					CityItemManager itemManager2 = item2.GetComponent<CityItemManager>();
					int iid2 = 1;
					int.TryParse(itemManager2.cityID,out iid2);
					if(nextId == iid2) {
						enableUnlockButtonAnimation(item2);
					}
				}
			}
		}
	}

	void Update () {
	
	}

	public void startPlay(int cId = 0) {
		Debug.Log("start Play");
		Debug.Log("GamePublic.current_city = " + GamePublic.current_city);
		// The clicked NGUI button supplies the CityItemManager even when cId is passed, and its
		// prices feed the unlock dialog.
		CityItemManager thisItemManager = UIButton.current.gameObject.GetComponent<CityItemManager>();
		int ccId = 1;
		// cId 0 means the id comes from the clicked item, and a non-numeric cityID gives 0.
		if(cId == 0) {
			int.TryParse(thisItemManager.cityID,out ccId);
		} else {
			Debug.Log("cityID = " + cId);
			ccId = cId;
		}
		if(cId == 0) {
			Debug.Log("cityID = " + thisItemManager.cityID);
			int.TryParse(thisItemManager.cityID,out ccId);
		}
		
		if(GamePublic.isActiveCity(ccId.ToString())) {
			if((!ES2.Exists(GamePublic.sceneObjectFile + "?tag=buyIAP"))) {
				if(ccId != 1) {
					string result = "Unlock a new Restaurant";
					Dictionary<string,object> dic = new Dictionary<string, object>();
					dic.Add("potions",1);
					UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(result, dic);
					Debug.Log("Unlock a new Restaurant");
				}
			}
			// The shared current level is set before the panel is built, and stageLevel is
			// assigned last, after the panel is active.
			GamePublic.CURRENTLY_LEVEL = ccId;
			GameObject stagePanel = Instantiate(Resources.Load("Prefab/StagePanel"),Vector3.one,Quaternion.identity) as GameObject;
			StagePanelController stagePanelController = stagePanel.GetComponent<StagePanelController>();
			panel = GameObject.Find("UI Root/Camera/Panel");
			stagePanel.transform.parent = panel.transform;
			stagePanel.transform.localPosition = Vector3.zero;
			stagePanel.transform.localScale = Vector3.one;
			stagePanel.SetActive(true);
			// NGUI draws higher depth over lower. If a game-over or wrong-answer prefab exists at
			// either path, the stage panel gets depth 8 and its scroll view 9.
			if(GameObject.Find("UI Root/Camera/Panel/Panel/GameOverPrefab(Clone)") || GameObject.Find("UI Root/Camera/Panel/GameOverPrefab(Clone)") || GameObject.Find("UI Root/Camera/Panel/GameWrong(Clone)") || GameObject.Find("UI Root/Camera/Panel/Panel/GameWrong(Clone)")) {
				stagePanel.GetComponent<UIPanel>().depth = 8;
				stagePanelController.stageScroll.depth = 9;
			}
			stagePanelController.stageLevel = ccId;
		} else {
			// Locked city: the dialog shows the item's coin and gem prices and the level number,
			// and stores the same values.
			GameObject unlockPrefab = Instantiate(Resources.Load("Prefab/UnlockLevel"),Vector3.zero,Quaternion.identity) as GameObject;
			GameObject uiPanel = GameObject.Find("UI Root/Camera/Panel");
			unlockPrefab.transform.parent = uiPanel.transform;
			unlockPrefab.SetActive(true);
			unlockPrefab.transform.localScale = Vector3.one;
			unlockPrefab.transform.localPosition = Vector3.zero;
			UnlockLevelController unlockController = unlockPrefab.GetComponent<UnlockLevelController>();
			unlockController.coinLabel.text = thisItemManager.coinBuy + string.Empty;
			unlockController.gemLabel.text = thisItemManager.gemBuy + string.Empty;
			unlockController.levelLabel.text = "Level " + ccId;
			unlockController.coin = thisItemManager.coinBuy;
			unlockController.gem = thisItemManager.gemBuy;
			unlockController.level = ccId;
		}
	}

	public void gotoMenu() {
		Debug.Log("goto Menu");
		Application.LoadLevel("Menu");
	}

	public void viewVideo() {
		// Plays only when the zone is ready. The zone is recorded on UnityAdsHelper before
		// showing, and this class pauses the music without resuming it.
		if(UnityAdsHelper.isReady(GamePublic.unityAds_100Coins)) {
			UnityAdsHelper.zoneID = GamePublic.unityAds_100Coins;
			UnityAdsHelper.ShowAd(GamePublic.unityAds_100Coins, true);
			sound.GetComponent<BackgroundMusicManager>().audioSouce.Pause();
		}
	}

	public void viewVideo1() {
		if(UnityAdsHelper.isReady(GamePublic.unityAds_1Gem)) {
			UnityAdsHelper.zoneID = GamePublic.unityAds_1Gem;
			UnityAdsHelper.ShowAd(GamePublic.unityAds_1Gem, true);
			sound.GetComponent<BackgroundMusicManager>().audioSouce.Pause();
		}
	}

	/// <summary>
	/// Waits five seconds and has an effect only when started with StartCoroutine.
	/// </summary>
	protected IEnumerator wait() {
		yield return new WaitForSeconds(5.0f);
	}

	/// <summary>
	/// Only the unlocked case changes anything. It stops the sprite animation, sets the play sprite
	/// as both the shown sprite and the button's normal sprite, and restores unit scale.
	/// </summary>
	protected void setUnlockButtonImage(GameObject button,bool isUnlocked = false) {
		Transform background = button.transform.FindChild("Background");
		UI2DSprite sprite = background.GetComponent<UI2DSprite>();
		UI2DSpriteAnimation ani = background.GetComponent<UI2DSpriteAnimation>();
		UIButton uibutton = button.GetComponent<UIButton>();
		if(isUnlocked) {
			ani.enabled = false;
			sprite.sprite2D = Resources.Load("WorldScene/button-play",typeof(Sprite)) as Sprite;
			uibutton.normalSprite2D = sprite.sprite2D;
			background.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Stops the sprite animation, shows the sale sprite as both the shown sprite and the button's
	/// normal sprite, and stretches the background to 1.39 by 1.1.
	/// </summary>
	protected void enableUnlockButtonAnimation(GameObject button) {
		Transform background = button.transform.FindChild("Background");
		UI2DSprite sprite = background.GetComponent<UI2DSprite>();
		UI2DSpriteAnimation ani = background.GetComponent<UI2DSpriteAnimation>();
		UIButton uibutton = button.GetComponent<UIButton>();
		ani.enabled = false;
		sprite.sprite2D = Resources.Load("WorldScene/sale",typeof(Sprite)) as Sprite;
		uibutton.normalSprite2D = sprite.sprite2D;
		background.localScale = new Vector3(1.39f,1.1f,1);
	}
}
