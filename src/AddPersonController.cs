/*
 * Spawns people on a countdown during play. Start and addPerson compute the same interval from
 * GamePublic.current_city and current_level, then shorten it by 10% when a saved unlock key for
 * power type 4 exists for the city. Update subtracts frame time only while the game state is
 * GameRunning and PlayGameController.isHelp is false. When the timer reaches zero, addPerson
 * rearms the interval and asks the PlayGameController on the same GameObject to add a random
 * person. On level 0 of city 1 the component removes itself once two people exist, which ends
 * automatic spawns.
 */
using UnityEngine;

public class AddPersonController : MonoBehaviour {
	/// <summary>
	/// Seconds until the next spawn. Update counts it down and addPerson resets it to a full
	/// interval.
	/// </summary>
	public float timeLeft;

	/// <summary>
	/// Per-level reduction that only city 1 uses (interval = 20 − n). Levels outside 0–9 leave the
	/// value from the previous call in place.
	/// </summary>
	public float n;
	
	public PlayGameController playgameController;

	
	void Start () {
		// Looked up on the same GameObject, so PlayGameController must sit beside this component
		// for addPerson to reach it.
		playgameController = gameObject.GetComponent<PlayGameController>();

		// Example: level 2 gives n = 6, so the city 1 interval is 20 − 6 = 14 seconds.
		if(GamePublic.current_level == 0){
			n = 0.0f;
		} else if(GamePublic.current_level == 1){
			n = 3.0f;
		} else if(GamePublic.current_level == 2){
			n = 6.0f;
		} else if(GamePublic.current_level == 3){
			n = 8.0f;
		} else if(GamePublic.current_level == 4){
			n = 9.0f;
		} else if(GamePublic.current_level == 5){
			n = 9.0f;
		} else if(GamePublic.current_level == 6){
			n = 10.0f;
		} else if(GamePublic.current_level == 7){
			n=11.0f;
		} else if(GamePublic.current_level == 8){
			n=12.0f;
		} else if(GamePublic.current_level == 9){
			n=13.0f;
		}

		float extraRatio = 0;

		// Only the existence of this saved key matters; its value is never read. When it is
		// present, the interval is cut by 10% further down.
		if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 4))
		{
			extraRatio = 0.1f;
		}
		// Cities 2, 3, 6 and every city from 7 up pick an interval by level band, while cities 4
		// and 5 use a fixed value. A level that matches no listed band falls through to that
		// city's else value.
		if(GamePublic.current_city == 1){
			timeLeft = 20.0f - n;
		} else 	if(GamePublic.current_city == 2){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 7.0f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4){
				timeLeft = 6.5f;
			} else if (GamePublic.current_level== 6 || GamePublic.current_level== 7){
				timeLeft = 6.0f;
			} else if (GamePublic.current_level== 8 || GamePublic.current_level== 9){
				timeLeft = 5.5f;
			} else {
				timeLeft =7.0f;
			}
		} else if(GamePublic.current_city == 3){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 5.0f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4){
				timeLeft = 4.8f;
			} else if (GamePublic.current_level== 6 || GamePublic.current_level== 7){
				timeLeft = 4.6f;
			} else if (GamePublic.current_level== 8 || GamePublic.current_level== 9){
				timeLeft = 4.5f;
			} else {
				timeLeft =5.0f;
			}
		} else if(GamePublic.current_city == 4){
			timeLeft =4.5f;
		} else if(GamePublic.current_city == 5){
			timeLeft =4.25f;
		} else if(GamePublic.current_city == 6){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 4.0f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4  || GamePublic.current_level== 6){
				timeLeft = 3.9f;
			} else if (GamePublic.current_level== 7 || GamePublic.current_level== 8  || GamePublic.current_level== 9){
				timeLeft = 3.75f;
			} else {
				timeLeft =4f;
			}
		} else if(GamePublic.current_city >= 7){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 3.75f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4  || GamePublic.current_level== 6){
				timeLeft = 3.5f;
			} else if (GamePublic.current_level== 7 || GamePublic.current_level== 8  || GamePublic.current_level== 9){
				timeLeft = 3.25f;
			} else {
				timeLeft =3.75f;
			}
		} else if(GamePublic.current_level >= 0 && GamePublic.current_level < 3 && GamePublic.current_city !=1){
			timeLeft = 12.0f;
		} else if(GamePublic.current_level >= 4 && GamePublic.current_level <= 6 && GamePublic.current_city !=1){
			timeLeft = 11.0f;
		} else if(GamePublic.current_level >= 7 && GamePublic.current_level < 10 && GamePublic.current_city !=1 ){
			timeLeft = 10.0f;
		} else {
			timeLeft = GamePublic.time_add_newPerson;
		}

		// Applies the unlock discount, e.g. 14 s − 14 × 0.1 = 12.6 s. With no unlock, extraRatio
		// is 0 and the value is unchanged.
		timeLeft -= timeLeft*extraRatio;

		Debug.Log("timeLeft:" + timeLeft);
	}

	/// <summary>
	/// Called from Update when the countdown expires. It first rearms timeLeft with the same tables
	/// as Start, so any change to those tables must be made in both places, and only then spawns.
	/// </summary>
	private void addPerson(){
		if(GamePublic.current_level == 0){
			n = 0.0f;
		} else if(GamePublic.current_level == 1){
			n = 3.0f;
		} else if(GamePublic.current_level == 2){
			n = 6.0f;
		} else if(GamePublic.current_level == 3){
			n = 8.0f;
		} else if(GamePublic.current_level == 4){
			n = 9.0f;
		} else if(GamePublic.current_level == 5){
			n = 9.0f;
		} else if(GamePublic.current_level == 6){
			n = 10.0f;
		} else if(GamePublic.current_level == 7){
			n=11.0f;
		} else if(GamePublic.current_level == 8){
			n=12.0f;
		} else if(GamePublic.current_level == 9){
			n=13.0f;
		}

		float extraRatio = 0;

		if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 4))
		{
			extraRatio = 0.1f;
		}

		if(GamePublic.current_city == 1){
			timeLeft = 20.0f - n;
		} else 	if(GamePublic.current_city == 2){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 7.0f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4){
				timeLeft = 6.5f;
			} else if (GamePublic.current_level== 6 || GamePublic.current_level== 7){
				timeLeft = 6.0f;
			} else if (GamePublic.current_level== 8 || GamePublic.current_level== 9){
				timeLeft = 5.5f;
			} else {
				timeLeft =7.0f;
			}
		} else if(GamePublic.current_city == 3){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 5.0f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4){
				timeLeft = 4.8f;
			} else if (GamePublic.current_level== 6 || GamePublic.current_level== 7){
				timeLeft = 4.6f;
			} else if (GamePublic.current_level== 8 || GamePublic.current_level== 9){
				timeLeft = 4.5f;
			} else {
				timeLeft =5.0f;
			}
		} else if(GamePublic.current_city == 4){
			timeLeft =4.5f;
		} else if(GamePublic.current_city == 5){
			timeLeft =4.25f;
		} else if(GamePublic.current_city == 6){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 4.0f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4  || GamePublic.current_level== 6){
				timeLeft = 3.9f;
			} else if (GamePublic.current_level== 7 || GamePublic.current_level== 8  || GamePublic.current_level== 9){
				timeLeft = 3.75f;
			} else {
				timeLeft =4f;
			}
		} else if(GamePublic.current_city >= 7){
			if (GamePublic.current_level == 0 || GamePublic.current_level== 1 || GamePublic.current_level== 2){
				timeLeft = 3.75f;
			} else if (GamePublic.current_level== 3 || GamePublic.current_level== 4  || GamePublic.current_level== 6){
				timeLeft = 3.5f;
			} else if (GamePublic.current_level== 7 || GamePublic.current_level== 8  || GamePublic.current_level== 9){
				timeLeft = 3.25f;
			} else {
				timeLeft =3.75f;
			}
		} else if(GamePublic.current_level >= 0 && GamePublic.current_level < 3 && GamePublic.current_city !=1){
			timeLeft = 12.0f;
		} else if(GamePublic.current_level >= 4 && GamePublic.current_level <= 6 && GamePublic.current_city !=1){
			timeLeft = 11.0f;
		} else if(GamePublic.current_level >= 7 && GamePublic.current_level < 10 && GamePublic.current_city !=1 ){
			timeLeft = 10.0f;
		} else {
			timeLeft = GamePublic.time_add_newPerson;
		}

		timeLeft -= timeLeft*extraRatio;

		Debug.Log("timeLeft:" + timeLeft);

		// The timer has already been rearmed at this point, so the next frame starts a fresh
		// countdown instead of spawning again.
		playgameController.addPersonRandom(0);

		// On city 1 level 0, once totalPerson reaches 2 the component destroys itself. Update then
		// stops running and no further people are added by this script.
		if(PlayGameController.totalPerson == 2 && GamePublic.current_level == 0 && GamePublic.current_city == 1){
			Destroy(gameObject.GetComponent<AddPersonController>());
		}

		
	}
	
	void Update () {
		
		// Time is subtracted only here, so any other game state, or isHelp being set, freezes the
		// countdown.
		if(GamePublic.currentState == GamePublic.GameState.GameRunning && !PlayGameController.isHelp){
			timeLeft -= Time.deltaTime;
			// A long frame can push timeLeft well below zero. Still, only one person is added per
			// frame, and addPerson discards the overshoot when it resets the timer.
			if(timeLeft <= 0.0f ){
				addPerson();
			} else {
			}
		}

	}
}
