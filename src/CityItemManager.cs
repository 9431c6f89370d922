using UnityEngine;

/// <summary>
/// A world-map city button's data, read by WorldSceneController: the city and its unlock price.
/// </summary>
public class CityItemManager : MonoBehaviour {
	public string cityID;
	public bool isAvaiableCity;
	public int coinBuy;
	public int gemBuy;
}
