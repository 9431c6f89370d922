/*
 * Shows the player's coin and gem balances from GamePublic in two labels. updateGems and
 * updateCoins refresh only one label when only that balance changes.
 */
using UnityEngine;

public class BuyContainerManager : MonoBehaviour {

	public UILabel coinsLabel;
	public UILabel gemsLabel;

	void Start () {
		updateContent();
	}

	public void updateContent(){
		long coins = GamePublic.getCoins();
		long gems = GamePublic.getGems();

		coinsLabel.text = coins +"";
		gemsLabel.text = gems +"";

	}

	public void updateGems(){
		long gems = GamePublic.getGems();
		
		gemsLabel.text = gems +"";
	}

	public void updateCoins(){
		long coins = GamePublic.getCoins();
		
		coinsLabel.text = coins +"";
	}

	void Update () {
	}
}
