using UnityEngine;

public class CoinPanelManager : MonoBehaviour {
	public CoinPanelManager(){}

	void Start () {
		
	}
	
	void Update () {
		
	}
	//coin
	public void showCoin(){
		GameObject ReciePrefab = (GameObject) Instantiate(Resources.Load("Prefab/CoinPanel"),  Vector3.zero, Quaternion.identity);
		GameObject panelRoot = GameObject.Find ("UI Root/Camera/Panel");
		ReciePrefab.transform.parent = panelRoot.transform;
		ReciePrefab.SetActive(true);
		// Reset after parenting, because assigning a parent keeps world scale and position.
		ReciePrefab.transform.localScale = Vector3.one;
		ReciePrefab.transform.localPosition = Vector3.zero;
	}
}
