/*
 * Drives the end-of-day screen: Start shows a random full-screen ad, sets the game state to
 * GameOver and sends analytics events for certain city and level pairs. The public handlers then
 * pick the next scene: nextLevel opens the power panel, onRestart reloads play or the washing
 * scene, and onGoToMenuScene returns to the menu. updateScreenStar swaps the message texture for a
 * star picture.
 */
using UnityEngine;

using System.Collections.Generic;  
using UnityEngine.Cloud.Analytics;

public class GameOverController : MonoBehaviour {
	public UILabel moneyEarner;
	public UILabel expenses;
	public UILabel profit;
	public UILabel bestProfit;
	public UILabel totalMoney;
	public UITexture LabelMessage;
		
	public GameObject	topPanel;
	public GameObject	myRestaurantPrefab;
	public WorldSceneController sceneCtrller;
	// Use this for initialization
	void Start () {

		GamePublic.showRandomFullScreenAds();
		GamePublic.currentState = GamePublic.GameState.GameOver;

		//for Analyics
		if (GamePublic.current_city == 1 && GamePublic.current_level == 0) 
		{	string eventname = "Finish day1 Level 1";
		Dictionary<string, object> eventData = new Dictionary<string, object>(){{"potions",1}};
		
			UnityAnalytics.CustomEvent(eventname,eventData);
			Debug.Log(eventname);
		}

		//for Analyics
		if (GamePublic.current_city == 1 && GamePublic.current_level == 1) 
		{	string eventname = "Finish day 2 Level 1";
			Dictionary<string, object> eventData = new Dictionary<string, object>(){{"potions",1}};
			UnityAnalytics.CustomEvent(eventname,eventData);
		}
		
		//for Analyics
		if (GamePublic.current_city == 1 && GamePublic.current_level == 9) 
		{	string eventname = "Finish day 10 Level 1";
			Dictionary<string, object> eventData = new Dictionary<string, object>(){{"potions",1}};
			UnityAnalytics.CustomEvent(eventname,eventData);
		}
		
		//for Analyics
		if (GamePublic.current_level == 9) 
		{	string eventname = "Finish day 10";
			Dictionary<string, object> eventData = new Dictionary<string, object>(){{"potions",1}};
			UnityAnalytics.CustomEvent(eventname,eventData);
		}


	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void nextLevel()
	{
		GamePublic.openPowerPanel();
	}
	public void onRestart(){
		Debug.Log("cLeveL:"+GamePublic.current_level);
		// Level index 5 restarts in the Washing scene; every other level reloads GamePlay.
		if(GamePublic.current_level !=5){
			Application.LoadLevel("GamePlay");
		}else{
			Application.LoadLevel("Washing");
		}
	}
	public void onGoToMenuScene(){
		Application.LoadLevel("Menu");
	}
	// The day's stars (0 to 3) shown as the message picture.
	public void updateScreenStar(int stars){
		// For stars = 2 this loads "GameOver/star2" through Resources.
		LabelMessage.mainTexture = Resources.Load<Texture>("GameOver/star" + stars);
	}
	
}
