using UnityEngine;
using Soomla;
using Soomla.Store;

public class init : MonoBehaviour {

	// One handler for the whole run: each one subscribes to the store events, so a second would credit purchases twice.
	static Soomla.Store.Example.ExampleEventHandler handler;

	// Use this for initialization
	void Start () {
		// The store must be initialized with these asset definitions before any purchase.
		if (handler == null) {
			handler = new Soomla.Store.Example.ExampleEventHandler();
		}
		SoomlaStore.Initialize(new Mysoomla());
		}
	
	// Update is called once per frame
	void Update () {
	
	}
}
