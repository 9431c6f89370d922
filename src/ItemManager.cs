using UnityEngine;

/// <summary>
/// One drink on the drink dock. Its children are the drink picture (tagged like this item) and the
/// pour bar (tagged Progress). A tap pours one drink over two seconds; at most three wait ready.
/// </summary>
public class ItemManager : MonoBehaviour {

	public int numItem;
	UIProgressBar progressBar;
	bool isDisableItem;
	bool isBuy;
	float timeLeft;
	const float pourTime = 2.0f;

	void Start () {
		foreach(Transform child in transform){
			if(child.gameObject.tag == "Progress"){
				progressBar = child.gameObject.GetComponent<UIProgressBar>();
			}
		}
		updateNumitem(numItem);
	}

	/// <summary>
	/// The drink picture shows only while a drink is ready and the drink is served this day.
	/// </summary>
	public void updateNumitem(int n){
		numItem = n;
		foreach(Transform child in transform){
			if(child.gameObject.tag == gameObject.tag){
				child.gameObject.SetActive(numItem > 0 && !isDisableItem);
			}
		}
	}

	public void BuyItem(){
		if(isDisableItem || isBuy || numItem >= 3){
			return;
		}
		isBuy = true;
		timeLeft = pourTime;
	}

	public void setDisableItem(){
		isDisableItem = true;
		updateNumitem(0);
	}

	void Update () {
		if(isBuy){
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0.0f){
				isBuy = false;
				progressBar.value = 0;
				updateNumitem(numItem + 1);
			}else{
				progressBar.value = 1 - timeLeft / pourTime;
			}
		}
	}
}
