/*
 * Starter pack popup: closing it plays a click and destroys it, and buying plays a click and asks
 * the store for the sbpack item.
 */
using UnityEngine;
using Soomla.Store;
using Soomla;
public class StartedPackController : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}
    public void ClosedStarted()
    {
        AudioClip mcl = (AudioClip)Resources.Load("Sound/click", typeof(AudioClip));
        NGUITools.PlaySound(mcl);
        Destroy(this.gameObject);
    }
    public void BuyStarted()
    {
        AudioClip mcl = (AudioClip)Resources.Load("Sound/click", typeof(AudioClip));
        NGUITools.PlaySound(mcl);
        // The reward is granted later by the store's purchase event, and the popup stays open.
        StoreInventory.BuyItem(Mysoomla.SB_PACK.ItemId);
    }
}
