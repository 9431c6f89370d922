/*
 * Keeps the game's static state and tuning values and wraps ES2 saves in sceneObjectFile,
 * addressed as "sceneObject.txt?tag=" plus a key. The active profile's suffix is read from the
 * save file again on every access, so saving lastSelectProfile alone switches every later balance,
 * star and city lookup to another profile. The food, drink and burger lists and the goal grow with
 * current_city, so current_city must be set before they are asked for. The popup helpers load
 * prefabs from Resources and put the copies under "UI Root/Camera/Panel", which must exist and be
 * active when they run.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's shared state, saves and rules. Balances, stars and cities are kept per profile:
/// every key ends with selectProfile.
/// </summary>
public class GamePublic {
	public enum GameState { LobbyScene, GameRunning, GamePause, GameOver }
	public static GameState currentState = GameState.LobbyScene;

	public static int current_city = 1;
	// Day index 0 to 9 within current_city.
	public static int current_level;
	public static int CURRENTLY_LEVEL;
	public static ShopItemManager shopItemManager;
	public static bool isRemoveAds;
	public static bool unLockNewCharacter7, unLockNewCharacter8, unLockNewCharacter9, unLockNewCharacter10, unLockNewCharacter11,
		unLockNewCharacter12, unLockNewCharacter13, unLockNewCharacter14, unLockNewCharacter15, unLockNewCharacter16;

	public static string sceneObjectFile = "sceneObject.txt";
	public static string gameurl = "https://play.google.com/store/apps/details?id=com.example.restaurant";
	public static string urlratting = "http://localhost/ratting.txt";
	public static string unityAds_100Coins = "coin";
	public static string unityAds_1Gem = "gem";
	public static int coinSr = 5000;
	public static int gemSr = 25;

	public static float time_buy_slow = 10;
	public static float time_buy_fast = 3;
	public static float time_add_newPerson = 12;
	public static int cost_for_freeze_all_users = 1;
	public static int cost_for_filling_all_ingredients = 2;
	public static int cost_for_filling_fast_sandwich_maker = 3;
	public static float freeze_time = 5;
	public static float auto_move_animation_time = 0.5f;
	public static int NUMBER_CITY = 4;

	// Key suffix of the profile saved under lastSelectProfile: "" for slot 0 or none, else "1" or "2".
	public static string selectProfile {
		get {
			// With no lastSelectProfile key, slot 0 is used. Each call reads the file again, so a
			// getter and a setter in one step both pay for this lookup.
			int profile = 0;
			if (ES2.Exists (sceneObjectFile + "?tag=lastSelectProfile")) {
				profile = ES2.Load<int> (sceneObjectFile + "?tag=lastSelectProfile");
			}
			return profileSuffix (profile);
		}
	}

	static string profileSuffix(int slot){
		// For example, slot 0 gives the key "totalMoney", slot 1 "totalMoney1" and slot 2
		// "totalMoney2".
		return slot == 0 ? string.Empty : slot + string.Empty;
	}

	static long loadLong(string tag){
		// A missing key counts as 0, so a profile that has never saved starts with no coins, gems
		// or stars.
		if (ES2.Exists (sceneObjectFile + "?tag=" + tag)) {
			return ES2.Load<long> (sceneObjectFile + "?tag=" + tag);
		}
		return 0;
	}

	public static long getCoins(){
		return loadLong ("totalMoney" + selectProfile);
	}

	public static long getGems(){
		return loadLong ("totalGem" + selectProfile);
	}

	// A negative amount pays.
	public static void addCoins(long coins){
		// This reads, adds and writes back under the same profile suffix. The sum is stored as it
		// is, with no bound, so a caller that pays has to compare with getCoins first.
		ES2.Save<long> (getCoins () + coins, sceneObjectFile + "?tag=totalMoney" + selectProfile);
	}

	public static void addGems(long gems){
		ES2.Save<long> (getGems () + gems, sceneObjectFile + "?tag=totalGem" + selectProfile);
	}

	public static long getCoinsByProfile(int slot){
		return loadLong ("totalMoney" + profileSuffix (slot));
	}

	public static long getGemsByProfile(int slot){
		return loadLong ("totalGem" + profileSuffix (slot));
	}

	// Stars of every day of every city: keys day + 10 * city, 10 to 49.
	public static int getStarsByProfile(int slot){
		int stars = 0;
		// Day d of city c is key 10 * c + d, so city 2 day 3 is totalStar23 and city 4 day 9 is
		// the last key, 49. Missing keys add nothing.
		for (int key = 10; key < 50; key++) {
			string path = sceneObjectFile + "?tag=totalStar" + key + profileSuffix (slot);
			if (ES2.Exists (path)) {
				stars += ES2.Load<int> (path);
			}
		}
		return stars;
	}

	// City 1 is always open.
	public static bool isActiveCity(string id){
		string path = sceneObjectFile + "?tag=lastActiveCity-" + id + selectProfile;
		// For "1" the save file is never read. Any other id needs a stored true under the current
		// profile.
		return id == "1" || (ES2.Exists (path) && ES2.Load<bool> (path));
	}

	public static void updateCityActive(string id){
		// Only true is ever written here, so an opened city stays open for that profile.
		ES2.Save<bool> (true, sceneObjectFile + "?tag=lastActiveCity-" + id + selectProfile);
	}

	// Instantiates the prefab under "UI Root/Camera/Panel", as PlayGameController.showCoin does.
	static GameObject openPopup(string prefab){
		GameObject popup = Object.Instantiate (Resources.Load (prefab), Vector3.zero, Quaternion.identity) as GameObject;
		// Find gives null when the path is missing or inactive, and the next line then throws.
		GameObject Panel = GameObject.Find ("UI Root/Camera/Panel");
		popup.transform.parent = Panel.transform;
		popup.SetActive (true);
		// The parent setter keeps world scale and position, which would leave local values divided
		// by the panel's scale. Resetting them to one and zero makes the popup sit at the panel's
		// centre and size.
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;
		return popup;
	}

	public static void openCoinPanel(){
		openPopup ("Prefab/CoinPanel");
	}

	public static void openGemPanel(){
		openPopup ("Prefab/GemPanel");
	}

	// The panel's Play starts the day list through the scene's WorldSceneController, found by name.
	public static void openPowerPanel(){
		// This throws unless an active object named WorldSceneController with that component is in
		// the scene.
		openPopup ("Prefab/PowerPanel").GetComponent<PowerManager> ().sceneCtrller = GameObject.Find ("WorldSceneController").GetComponent<WorldSceneController> ();
	}

	public static GameObject showConfirmtionPopup(string title, string price, bool isCoin){
		GameObject popup = openPopup ("Prefab/ConfirmPopup");
		ConfirmPopupControler controler = popup.GetComponent<ConfirmPopupControler> ();
		// These are set after the popup is already active, so its Awake and OnEnable have run with
		// the prefab's texts. Only Start and later calls see these values.
		controler.title.text = title;
		controler.price.text = price;
		// Exactly one icon shows: the coin when isCoin is true, otherwise the gem.
		controler.iconCoin.SetActive (isCoin);
		controler.iconGem.SetActive (!isCoin);
		return popup;
	}

	public static void showDoneTrainingPopup(long coins, long gems){
		GameObject popup = openPopup ("Prefab/DoneTraining");
		popup.transform.FindChild ("Label").GetComponent<UILabel> ().text = "You have " + coins + " coins and " + gems + " gems.";
	}

	// Every third game over of the session, until the player has rated.
	public static void showCustomRate(int gameOverCount){
		// Counts 3, 6 and 9 show the popup, and so does 0. Only the existence of the isRating key
		// is checked, not its value.
		if (gameOverCount % 3 == 0 && !ES2.Exists (sceneObjectFile + "?tag=isRating")) {
			openPopup ("Prefab/RatePopup");
		}
	}

	public static void shareFB(){
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + gameurl);
	}

	public static void showRandomFullScreenAds(){
		// Random.Range with int bounds excludes the upper one, so this is 0 or 1 and passes about
		// half the time.
		if (!isRemoveAds && Random.Range (0, 2) == 0) {
			Singleton.Instance ().show ();
		}
	}

	public static List<string> foodItem(){
		return new List<string> { "Buns", "Meat", "Meat1", "Tomato", "Cucumber", "Cheese", "Lectuce" };
	}

	public static List<string> activeFoodInlevel(){
		// City 1 has 4 foods and city 3 has 6. From city 4 all seven of foodItem are active.
		List<string> foods = new List<string> { "Buns", "Meat", "Cheese", "Lectuce" };
		if (current_city >= 2) foods.Add ("Tomato");
		if (current_city >= 3) foods.Add ("Cucumber");
		if (current_city >= 4) foods.Add ("Meat1");
		return foods;
	}

	public static List<string> activeDrinkInLevel(){
		List<string> drinks = new List<string> { "Coca" };
		if (current_city >= 2) drinks.Add ("Juice");
		if (current_city >= 3) drinks.Add ("Milk");
		return drinks;
	}

	// Filling n (from 1) is the burger of Prefab/Bakery{n}. New lists on every call: the caller empties them.
	public static List<List<string>> bakeryFomula(){
		// City 1 gets 3 formulas and each further city adds one, up to 6 from city 4. Every
		// formula uses only foods that activeFoodInlevel gives for the same city.
		List<List<string>> fomulas = new List<List<string>> {
			new List<string> { "Meat" },
			new List<string> { "Meat", "Cheese" },
			new List<string> { "Meat", "Cheese", "Lectuce" }
		};
		if (current_city >= 2) fomulas.Add (new List<string> { "Meat", "Tomato", "Lectuce" });
		if (current_city >= 3) fomulas.Add (new List<string> { "Meat", "Cheese", "Cucumber" });
		if (current_city >= 4) fomulas.Add (new List<string> { "Meat1", "Cheese", "Tomato" });
		return fomulas;
	}

	public static int getGoalInlevel(){
		// Day 0 of city 1 needs 30, and day 9 of city 4 needs 30 * 10 * 4 = 1200.
		return 30 * (current_level + 1) * current_city;
	}

	// "mm:ss" in whole seconds: 120 gives "02:00".
	public static string convertTimeToHumanReading(float seconds){
		// The cast drops fractions, so 59.9 gives "00:59". Minutes of 100 or more print in full,
		// so 6000 gives "100:00".
		int s = (int)seconds;
		return string.Format ("{0:00}:{1:00}", s / 60, s % 60);
	}
}
