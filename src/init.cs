using UnityEngine;
using Soomla;
using Soomla.Store;

public class init : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The store must be initialized with these asset definitions before any purchase.
		SoomlaStore.Initialize(new Mysoomla());
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
