using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One customer at the counter. It reads the menu for a second, orders a dish and maybe a drink,
/// then loses patience step by step. Served in full it pays and leaves; out of patience it leaves
/// unpaid.
/// </summary>
public class MyCharacterController : MonoBehaviour {

	public enum CharacterState{
		CharacterReadMenu,
		CharacterWaiting,
		CharacterWaiting1,
		CharacterAngry1,
		CharacterAngry2,
		CharacterLeave
	};

	public int loadCharNo;
	public int characterPos;
	public bool isFirst;
	public bool isReadMenu;
	public GameObject foodRequest;
	public GameObject drinkRequest;
	public CharacterState currentState;

	PlayGameController playGameController;
	float patienceTime;
	float stateTime;
	int freezeCount;
	int coin;

	void Start () {
		playGameController = GameObject.Find("PlayGameController").GetComponent<PlayGameController>();

		int charNo = loadCharNo > 0 ? loadCharNo : Random.Range(1, 7);
		gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("character/character" + charNo + "/trangthai/joyful") as Texture;

		// The city's type-2 power adds 2 seconds to each patience step.
		patienceTime = 10.0f;
		if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 2)){
			patienceTime = 12.0f;
		}

		StartCoroutine(readMenu());
	}

	IEnumerator readMenu(){
		yield return new WaitForSeconds(1.0f);
		order();
		isReadMenu = true;
		currentState = CharacterState.CharacterWaiting;
	}

	/// <summary>
	/// Burgers Bakery1 to Bakery{n}, one per bakery formula; salad from city 2; both soups from city 3.
	/// Half the customers also want one of the level's drinks. The tutorial's customer always orders
	/// Bakery3 and the first drink.
	/// </summary>
	void order(){
		List<string> drinks = GamePublic.activeDrinkInLevel();
		string food;
		string drink = null;
		if(isFirst && PlayGameController.isHelp){
			food = "Bakery3";
			drink = drinks[0];
		}else{
			List<string> foods = new List<string>();
			for(int i = 1; i <= GamePublic.bakeryFomula().Count; i++){
				foods.Add("Bakery" + i);
			}
			if(GamePublic.current_city >= 2){
				foods.Add("Salad");
			}
			if(GamePublic.current_city >= 3){
				foods.Add("Batnho-smallsoup");
				foods.Add("Batnho-bigsoup");
			}
			food = foods[Random.Range(0, foods.Count)];
			if(Random.Range(0, 2) == 0){
				drink = drinks[Random.Range(0, drinks.Count)];
			}
		}
		foodRequest = loadRequest(food);
		coin = 20;
		if(drink != null){
			drinkRequest = loadRequest(drink);
			coin += 10;
		}
	}

	/// <summary>
	/// The request keeps the prefab's name, so the fast maker can load the same prefab again.
	/// </summary>
	GameObject loadRequest(string prefabName){
		GameObject request = Instantiate(Resources.Load("Prefab/" + prefabName), Vector3.zero, Quaternion.identity) as GameObject;
		request.name = prefabName;
		request.transform.parent = transform;
		request.transform.localPosition = Vector3.zero;
		request.transform.localScale = Vector3.one;
		request.SetActive(true);
		return request;
	}

	void Update () {
		// The tutorial's customer moves the tutorial on once it has ordered (step 2) and, on a
		// later frame than the serve, once its dish was served (step 9).
		if(PlayGameController.isHelp){
			if(isFirst && isReadMenu && (playGameController.helpb == 2 || (playGameController.helpb == 9 && foodRequest == null))){
				playGameController.nextHelp();
			}
			return;
		}
		if(currentState == CharacterState.CharacterReadMenu || currentState == CharacterState.CharacterLeave || freezeCount > 0 || GamePublic.currentState != GamePublic.GameState.GameRunning){
			return;
		}
		stateTime += Time.deltaTime;
		if(stateTime >= patienceTime){
			stateTime = 0;
			if(currentState == CharacterState.CharacterAngry2){
				leave();
			}else{
				currentState++;
			}
		}
	}

	public IEnumerator freezeCharacter(float seconds){
		freezeCount++;
		yield return new WaitForSeconds(seconds);
		freezeCount--;
	}

	public void updateEat(){
		if(foodRequest){
			Destroy(foodRequest);
			foodRequest = null;
			payIfServed();
		}
	}

	public void removeDrinkRequest(){
		if(drinkRequest){
			Destroy(drinkRequest);
			drinkRequest = null;
			payIfServed();
		}
	}

	/// <summary>
	/// With nothing left to serve the customer pays 20 for the dish and 10 for a drink, and gives
	/// 3, 2, 1 or 0 stars by how long it waited.
	/// </summary>
	void payIfServed(){
		if(foodRequest != null || drinkRequest != null){
			return;
		}
		int star = 0;
		if(currentState == CharacterState.CharacterWaiting){
			star = 3;
		}else if(currentState == CharacterState.CharacterWaiting1){
			star = 2;
		}else if(currentState == CharacterState.CharacterAngry1){
			star = 1;
		}
		PlayGameController.totalStar += star;
		playGameController.addCoin(coin);
		if(isFirst && PlayGameController.isHelp && playGameController.helpb == 12){
			playGameController.nextHelp();
		}
		leave();
	}

	void leave(){
		currentState = CharacterState.CharacterLeave;
		playGameController.removePerson(gameObject);
		Destroy(gameObject);
	}
}
