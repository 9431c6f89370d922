using UnityEngine;

/// <summary>
/// One decor item of MyRestaurantPanelController's grid (prefab tagged RestaurantItem, children Item and Price).
/// A bought item hides its Price child.
/// </summary>
public class MyRestaurantItems : MonoBehaviour {
	public string imageName;
	public int price;
	public MyRestaurantPanelController mrpc;
	public bool isSelected;
	public bool isBought;

	void Start () {
		isBought = ES2.Exists(GamePublic.sceneObjectFile + "?tag=bought" + imageName);
		transform.Find("Price").gameObject.SetActive(!isBought);
	}

	// Runs on click before the panel's selectItem, which reads the one selected item.
	public void Select() {
		foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem")) {
			a.GetComponent<MyRestaurantItems>().isSelected = false;
		}
		isSelected = true;
	}

	public void buyItem() {
		ES2.Save<bool>(true, GamePublic.sceneObjectFile + "?tag=bought" + imageName);
		isBought = true;
		transform.Find("Price").gameObject.SetActive(false);
	}

	// The keys the panel and PlayGameController read: tables are kept per city.
	public void saveNewestItem() {
		string key = "newest" + mrpc.catolory;
		if (mrpc.catolory == "Table") {
			key += "_lvl" + GamePublic.current_city;
		}
		ES2.Save<string>(imageName, GamePublic.sceneObjectFile + "?tag=" + key);
	}
}
