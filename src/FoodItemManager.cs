using UnityEngine;

/// <summary>
/// One ingredient stock on the counter. Its children are the portions; a portion is in stock while
/// it is active.
/// </summary>
public class FoodItemManager : MonoBehaviour {

	public string closeSpriteName;
	public GameObject lastRemoveItem;
	bool isDisable;

	/// <summary>
	/// The food is not used this day: every portion goes and restocking leaves it empty.
	/// </summary>
	public void disableActive(){
		isDisable = true;
		foreach(Transform child in transform){
			child.gameObject.SetActive(false);
		}
	}

	public void activeAllItem(){
		if(isDisable){
			return;
		}
		foreach(Transform child in transform){
			child.gameObject.SetActive(true);
		}
	}

	public int getActiveChildCount(){
		int count = 0;
		foreach(Transform child in transform){
			if(child.gameObject.activeSelf){
				count++;
			}
		}
		return count;
	}

	public bool isAvailableItem(){
		return !isDisable && getActiveChildCount() > 0;
	}

	/// <summary>
	/// Takes the top portion (the last active child) and remembers it, so reActiveItem can put it back.
	/// </summary>
	public void removeItem(){
		for(int i = transform.childCount - 1; i >= 0; i--){
			GameObject portion = transform.GetChild(i).gameObject;
			if(portion.activeSelf){
				portion.SetActive(false);
				lastRemoveItem = portion;
				return;
			}
		}
	}

	public void reActiveItem(){
		lastRemoveItem.SetActive(true);
		lastRemoveItem = null;
	}
}
