/*
 * Unlock dialog for one level, priced in coins and gems. Start shows the enabled unlock texture
 * when the player can already afford the price. unlockThisLevel either raises an Android alert or
 * spends the price, marks the level's city active, refreshes WorldSceneController and destroys the
 * dialog. OnEnable and OnDisable add and remove the alert event handlers as a pair, so destroying
 * the dialog also detaches them.
 */
using UnityEngine;

public class UnlockLevelController : MonoBehaviour {
	
	public UILabel coinLabel;
	public UILabel gemLabel;
	public UILabel levelLabel;
	/// <summary>
	/// Public so each dialog can be given its own price and level; with both costs at zero the
	/// affordability checks pass for any non-negative balance.
	/// </summary>
	public int gem = 0;
	public int coin = 0;
	public int level = 0; 
	
	void Start () {
		UITexture mButton = gameObject.transform.FindChild ("UnlockButton").GetComponent <UITexture>();
		// Uses >=, so an exact balance is enough: 100 coins against a cost of 100 shows the unlock
		// texture.
		if (GamePublic.getCoins() >= this.coin && GamePublic.getGems() >= this.gem){
			mButton.mainTexture = Resources.Load ("Game Play/BUTTON-UNLOCK-1") as Texture;
		}
	}
	
	public void closeDialog(){
		AudioClip click = Resources.Load ("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (click);
		Destroy (gameObject);
	}
	
	void Update () {
	}
		
	public void unlockThisLevel(){
		if (GamePublic.getGems() < this.gem || GamePublic.getCoins () < this.coin ){
			
			EtceteraAndroid.showAlert ("Unlock Level",string.Format("To Unlock this level you need {0} coins and {1} gems  " +
			                           "Please Buy more gems and coins to unlock this level.", this.coin, this.gem), "OK","Cancel");
		} else {
			Debug.Log ("unlock This Level:" + level);
			// Passing negated amounts deducts the price before the level is marked active.
			GamePublic.addGems  (-this.gem);
			GamePublic.addCoins (-this.coin);
			GamePublic.updateCityActive(level.ToString());
			GameObject worldScene = GameObject.Find ("WorldSceneController");
			WorldSceneController ws = worldScene.GetComponent <WorldSceneController>();
			ws.updateState();
			// Only an unlock closes the dialog: when refused it stays, so its alert handlers can open the gem panel.
			closeDialog();
		}
	}
	
	void OnEnable(){
		Debug.Log ("enable");
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent += alertCancelledEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent += promptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent += promptCancelledEvent;
	}
	
	void OnDisable(){
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		EtceteraAndroidManager.alertCancelledEvent -= alertCancelledEvent;
		EtceteraAndroidManager.promptFinishedWithTextEvent -= promptFinishedWithTextEvent;
		EtceteraAndroidManager.promptCancelledEvent -= promptCancelledEvent;
	}
	
	/// <summary>
	/// Opens the gem panel whatever button text the alert reports.
	/// </summary>
	void alertButtonClickedEvent( string positiveButton )
	{
		Debug.Log( "alertButtonClickedEvent: " + positiveButton );
		GamePublic.openGemPanel ();
	}
	
	
	void alertCancelledEvent()
	{
		Debug.Log( "alertCancelledEvent" );
	}
	
	
	void promptFinishedWithTextEvent( string param )
	{
		Debug.Log( "promptFinishedWithTextEvent: " + param );
	}
	
	void promptCancelledEvent()
	{
		Debug.Log( "promptCancelledEvent" );
	}
}
