/*
 * Opens the power shop: a click sound plays, then a PowerPanel prefab is loaded from Resources,
 * placed under the UI panel and positioned there.
 */
using UnityEngine;

public class ShopButtonManager : MonoBehaviour {

	// Use this for initialization
	void Start () {}
		
	// Update is called once per frame
	void Update () {}

	public void openShopPanel(){

        AudioClip mcl = (AudioClip)Resources.Load ("Sound/click", typeof(AudioClip));
		NGUITools.PlaySound(mcl);
		GameObject po = Instantiate (Resources.Load ("Prefab/PowerPanel"), Vector3.zero ,Quaternion.identity)as GameObject;
		
		GameObject panel = GameObject.Find ("UI Root/Camera/Panel");
		po.transform.parent = panel.transform;
		po.SetActive (true);
		// This is set after reparenting, so the new panel takes unit scale under its parent.
		po.transform.localScale = Vector3.one;
		po.transform.localPosition = new Vector3 (0f,-45f);

	}
}
