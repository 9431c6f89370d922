/*
 * Dialog handlers: closing destroys the dialog's GameObject, and the gems action opens the gem
 * panel before destroying it.
 */
using UnityEngine;

public class BuyPowerController : MonoBehaviour {

	void Start () {
	
	}
	

	void Update () {
	
	}

	public void closeDialog(){
		Destroy(gameObject);
		
	}
	public void openGemsPanel(){
		GamePublic.openGemPanel();
		Destroy(gameObject);
		
	}
}
