/*
 * Spawns the coin panel prefab from Resources and parents it under the named UI panel.
 */
using UnityEngine;

public class CoinPanelManager : MonoBehaviour {
	public CoinPanelManager(){}

	void Start () {
		
	}
	
	void Update () {
		
	}
	//coin
	public void showCoin(){
		GameObject coinPanel = (GameObject) Instantiate(Resources.Load("Prefab/CoinPanel"),  Vector3.zero, Quaternion.identity);
		GameObject panelRoot = GameObject.Find ("UI Root/Camera/Panel");
		coinPanel.transform.parent = panelRoot.transform;
		coinPanel.SetActive(true);
		// Reset after reparenting, which keeps world scale and position.
		coinPanel.transform.localScale = Vector3.one;
		coinPanel.transform.localPosition = Vector3.zero;
	}
}
