/*
 * Runs one play session of a food-serving level. Start loads the textures for the current city and
 * hides foods that are not active in this level. About a second after the scene loads,
 * OnLevelWasLoaded starts either the scripted tutorial (the nextHelp state machine) or a timed
 * day. Customers sit in up to four personArray slots. A TouchKit pan gesture lets the player drag
 * plates, bowls, ingredients, spoons and drinks onto the tray (objectContain), then drag the tray
 * to a customer, whose request is matched child tag by child tag. The drag handlers, nextHelp and
 * Update share currentSelectObject, khayItem, currentFoodFail, helpb and the static isHelp. When
 * the day ends, GameOver settles money, stars, best profit and next-day unlocks through ES2 keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Unity calls Start, Update, OnEnable, OnDisable and OnDestroy on this component. OnLevelWasLoaded
/// is declared as an IEnumerator so that it can wait before the first game setup.
/// </summary>
public class PlayGameController : MonoBehaviour {

		//=====HELP====//
		public static bool isHelp;
		/// <summary>
		/// Tutorial step counter. nextHelp acts on the current value and then increments it, so
		/// between calls it names the step that will run next. The drag handlers compare it with
		/// fixed values (1, 3–8, 9, 13) to allow only the item the current hint asks for.
		/// </summary>
		public int helpb=0;
		/// <summary>
		/// The tutorial prefab currently on screen. Each nextHelp step destroys it before it
		/// instantiates the next hint.
		/// </summary>
		private GameObject helpObject;
		public GameObject helpContainer;
		public GameObject[] bakeryFomulaObsject;
		/// <summary>
		/// The stock source (a FoodItemManager holder) that the dragged ingredient was taken from.
		/// On a rejected drop it is used to reActiveItem the stock; on an accepted drop its
		/// lastRemoveItem is cleared. It is reset to null in either case.
		/// </summary>
		public GameObject khayItem;
		/// <summary>
		/// Set when a wrong ingredient lands on the tray, or when tutorial step 12 stages a
		/// mistake. While it is true, any newly dragged item other than the tray is thrown away on
		/// release, and serving a customer is refused. Only removeAllFoodInObjectContain clears it.
		/// </summary>
		private bool currentFoodFail;


		//======END=====//

		public UILabel timeLabel;

		public UILabel coinLabel;
		/// <summary>
		/// Balance shown in coinLabel. Start seeds it from GamePublic.getCoins, and addCoin changes
		/// it by each signed amount.
		/// </summary>
		public long currentCoin;

		public GameObject panelSelect;
		public GameObject currentSelectObject;
		/// <summary>
		/// Hit areas that the drag start tests in order; the tag of the first one under the touch
		/// decides what gets spawned. UpdateNewestItems writes the newest large-bowl texture into
		/// element 2.
		/// </summary>
		public GameObject[] invisibleObjectSelect;
		public GameObject khay;
		public GameObject Plate;
		/// <summary>
		/// The tray. Its children make up the dish being built, and every placement rule and
		/// serving check reads those children. Whenever it is released or cleared, it goes back to
		/// local position (0, -280, 0).
		/// </summary>
		public GameObject objectContain;

		public GameObject gameOverPrefab;
		public GameObject gamewrongPrefab;
		public GameObject unlockNewCharPrefab;
		public GameObject unlockNewFoodPrefab;

		public PanelItemController drinkPanel;
		public StockPanelController stockPanel;

		public UILabel goalLabel;
		/// <summary>
		/// Star and customer tallies for the day. restartGame zeroes them, and every customer added
		/// by this class increments totalPerson. GameOver divides totalStar by totalPerson to get
		/// both the pass check and the star rating.
		/// </summary>
		public static int totalStar;
		public static int totalPerson;
		/// <summary>
		/// moneyEarner sums the amounts addCoin receives that are zero or more. expenses sums the
		/// negative ones, so it stays at or below zero until GameOver flips its sign.
		/// </summary>
		public int moneyEarner;
		public int expenses;

		/// <summary>
		/// Customer slots 0–3; a null entry is a free seat. addPersonRandom, addPersonAtIndex and
		/// updatePerson allocate four slots when the array is empty.
		/// </summary>
		public GameObject[] personArray;

		public UITexture backgroundTexture;

		public UITexture bananTexture;

		//POWER
		public GameObject btnFreeeze;
		public GameObject btnRestock;
		public GameObject btnFastMaker;

		//SOUND EFFECT

		public AudioClip addIngredientSound;
		public AudioClip addSoupSound;
		public AudioClip mistakeSound;

		private static int index5 = 0;

		/// <summary>
		/// Seconds left in the day. firstInitGame sets it to 120 and Update subtracts
		/// Time.deltaTime from it. GameOver forces it to zero.
		/// </summary>
		public float timeLeft = 15.0f;

		/// <summary>
		/// Set by Start when no unlock panel has to be shown first. OnLevelWasLoaded consumes it so
		/// that firstInitGame runs only once.
		/// </summary>
		private bool isStartNow;

		private static bool isRestart = false;

		/// <summary>
		/// Counts game overs in this run and is passed to GamePublic.showCustomRate. Since it is
		/// static, it keeps counting across scene reloads until the app restarts.
		/// </summary>
		public static int countGameOverRating = 0;

        //=====================================================================//
        //==========      Supporting Item       ===============================//
        //=====================================================================//

        //========Food Public ==============
        private static Dictionary<string,int> countFoodDict;
        private static Dictionary<string,int> makeFoodDict;
        private static Dictionary<string,int> fomulaFoodDict;
        private static Dictionary<string,int> fomulaBakeryFoodDict;
	/// <summary>
	/// For cities 2–4 at level 0, the game pauses and shows the unlock-food panel. That panel's
	/// button later calls restartGame, so isStartNow stays false and OnLevelWasLoaded does nothing.
	/// Every other city/level combination leaves isStartNow true.
	/// </summary>
	void Start(){
		currentCoin = GamePublic.getCoins ();

		if (GamePublic.current_city == 2) {
			//if first time come city 2 , show new foods
			if (GamePublic.current_level == 0){
				loadUnlockNewFoodPanel(2);
			} else {
				isStartNow=true;
			}
		} else if (GamePublic.current_city == 3){
			//if first time come city 3 , show new foods
			if (GamePublic.current_level == 0){
				loadUnlockNewFoodPanel(3);
			} else {
				isStartNow=true;
			}
		} else if (GamePublic.current_city == 4) {
			//if first time come city 4 , show new foods
			if (GamePublic.current_level == 0){
				loadUnlockNewFoodPanel(4);
			} else {
				isStartNow=true;
			}
		} else {
			isStartNow=true;
		}

		// Background resources are laid out per city; for example, city 3 loads
		// "bg/level_3/background". The table texture uses a name saved under "newestTable_lvl"
		// plus the city, and falls back to BAN-AN when nothing has been saved.
		backgroundTexture.mainTexture = Resources.Load("bg/level_"+GamePublic.current_city+"/background",
			typeof(Texture)) as  Texture;
		if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=newestTable_lvl"+GamePublic.current_city)) {
			bananTexture.mainTexture = Resources.Load("bg/level_"+GamePublic.current_city+"/"+ES2.Load<string>(GamePublic.sceneObjectFile+"?tag=newestTable_lvl"+GamePublic.current_city),
				typeof(Texture)) as  Texture;
		} else {
			bananTexture.mainTexture = Resources.Load("bg/level_"+GamePublic.current_city+"/BAN-AN",
				typeof(Texture)) as  Texture;
		}

		currentFoodFail = false;

		// Every child of the Food panel whose tag is missing from activeFoodInlevel is disabled
		// and redrawn with the closed sprite named by its FoodItemManager. Children whose tags are
		// in the list keep their scene state.
		GameObject foodPanel = GameObject.Find ("UI Root/Camera/Panel/Food");
		List<string> activeFoodList = GamePublic.activeFoodInlevel();
		foreach (Transform child in foodPanel.transform) {
			if(!activeFoodList.Contains(child.gameObject.tag)){
				FoodItemManager foodItemMM = child.gameObject.GetComponent<FoodItemManager> ();
				//Neu food item khong kich hoat trong level ma dang kich hoat
				foodItemMM.disableActive();
				UITexture foodTexture = child.gameObject.GetComponent<UITexture>();
				foodTexture.mainTexture = Resources.Load<Texture>("Game Play/"+foodItemMM.closeSpriteName);
			}
		}

		UpdateNewestItems ();
	}

	/// <summary>
	/// Applies the last-chosen tray, large bowl and plate skins. Each saved name maps to "Game
	/// Play/&lt;name&gt;_display"; for example, a saved "plate2" loads "Game Play/plate2_display".
	/// When a key is missing, the scene's texture is left as is. At drag start the dragged copies
	/// load the matching "_display_1" variants.
	/// </summary>
	public void UpdateNewestItems() {

		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestSmallTable")) {
			khay.GetComponent<UITexture> ().mainTexture = Resources.Load ("Game Play/" + ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestSmallTable") + "_display") as Texture;
		}

		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestLargerBowl")) {
			invisibleObjectSelect[2].GetComponent<UITexture>().mainTexture = Resources.Load ("Game Play/" + ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestLargerBowl") + "_display") as Texture;
		}

		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestPlate")) {
			Plate.GetComponent<UITexture> ().mainTexture = Resources.Load ("Game Play/" + ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestPlate") + "_display") as Texture;
		}

	}

	/// <summary>
	/// Waits one second and then, if Start allowed it, runs firstInitGame. The flag is cleared so
	/// that the setup cannot run a second time.
	/// </summary>
	public IEnumerator OnLevelWasLoaded(int level){
	  yield return new WaitForSeconds(1.0f);
	  if (isStartNow) {
		  firstInitGame ();
		  isStartNow = false;
	  }
	}

	/// <summary>
	/// Decides tutorial mode from the level code level + 10 × city. For example, city 1 level 0
	/// gives 0 + 10 = 10, which selects the full tutorial. City 1 level 1 also enables it, and
	/// construction then starts that level at step 13. restartGame runs before timeLeft is set to
	/// 120, so the label written inside restartGame shows the earlier value.
	/// </summary>
	public void firstInitGame () {
		if (GamePublic.current_level + 10 * GamePublic.current_city == 10) {
			isHelp = true;
		} else if (GamePublic.current_city == 1 && GamePublic.current_level == 1) {
			isHelp = true;
		} else {
			isHelp = false;
		}
		restartGame (0);
		timeLeft = 120.0f;
	}
	
	/// <summary>
	/// A coin value of zero or more counts as earnings; a negative one counts as expense. For
	/// example, addCoin(-5) lowers expenses and currentCoin by 5 each. Only profiles "1" and "2"
	/// write through to GamePublic right away. For the empty-string profile, GameOver adds the
	/// day's net to its saved total instead.
	/// </summary>
	public void addCoin(int coin){
		if (coin >= 0) {
			moneyEarner +=coin;
		} else {
			expenses +=coin;
		}
		currentCoin += coin;

		if (GamePublic.selectProfile == "1" || GamePublic.selectProfile == "2") {
			GamePublic.addCoins (coin);
		}

		coinLabel.text = currentCoin + "";
	}

	/// <summary>
	/// Reads UIButton.current, so it only gives a meaningful result while an NGUI click is being
	/// dispatched. Any button other than "DrinkButton" toggles the stock panel.
	/// </summary>
	public void showPanelItem(){
		if(UIButton.current.name=="DrinkButton"){
			drinkPanel.toggleDialog();
		}else{
			stockPanel.toggleDialog();
		}
	}

	public void showCoin(){
		// The parent is assigned after instantiation, so scale and local position are reset
		// afterwards to sit the panel at the centre of the UI panel at scale 1. showGems below
		// follows the same pattern.
		GameObject coinPanelPrefab = Instantiate (Resources.Load ("Prefab/CoinPanel"),Vector3.zero,Quaternion.identity)as GameObject;
		GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
		coinPanelPrefab.transform.parent = Panel.transform;
		coinPanelPrefab.SetActive(true);
		coinPanelPrefab.transform.localScale = Vector3.one;
		coinPanelPrefab.transform.localPosition = Vector3.zero;
	}

	public void showGems(){
		GameObject gemPanelPrefab = Instantiate (Resources.Load ("Prefab/GemPanel"),Vector3.zero,Quaternion.identity)as GameObject;
		GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
		gemPanelPrefab.transform.parent = Panel.transform;
		gemPanelPrefab.SetActive(true);
		gemPanelPrefab.transform.localScale = Vector3.one;
		gemPanelPrefab.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Starts a fresh day: it clears customers and the tray, marks the game as running, zeroes the
	/// day's tallies and shows the level goal. In tutorial mode it hands control to construction;
	/// otherwise it seats one customer (forwarding CharNo) and plays the title animation. The
	/// unlock panels bind their button to this method by name and fill parameter 0 with a city or
	/// character number.
	/// </summary>
	public void restartGame(int CharNo = 0){
		Debug.Log ("RESTARTGAME");
		Debug.Log ("Title panel");
		removeAllPerson ();
		removeAllFoodInObjectContain ();
		GamePublic.currentState = GamePublic.GameState.GameRunning;
		moneyEarner = 0;
		expenses = 0;
		totalStar = 0;
		totalPerson = 0;
		goalLabel.text = "Goal: " + GamePublic.getGoalInlevel ();
		if (isHelp) {
			construction ();
		} else {
			Debug.Log("Title panel");
			addPersonRandom (CharNo);
			showTitleAnimation();
		}

		timeLabel.text = GamePublic.convertTimeToHumanReading(timeLeft);

		//init panel stock state
		foreach (Transform child in stockPanel.transform) {
			if (checkisFoodItem(child.gameObject)) {
                GameObject panelFood = GameObject.Find ("UI Root/Camera/Panel/Food/"+child.gameObject.tag);
                if(panelFood){
                    FoodItemManager foodItemManager = panelFood.GetComponent<FoodItemManager> ();
				    foodItemManager.activeAllItem ();
                }
			}
		}
		// Outside the tutorial, the restock button starts greyed out. The tray drop handler turns
		// it back on once a source is down to its last item.
		if(!isHelp){
			activeButtonRestock(false);
		}
	}
	
	/// <summary>
	/// Used when the tutorial ends (step 19 or a drop on the bin). Unlike restartGame, it keeps the
	/// day's money, star and customer tallies and the goal label, and it seats the first customer
	/// through addPersonRandom2.
	/// </summary>
	public void startGame(){
		Debug.Log ("STARTGAME");
		Debug.Log ("Title panel");
		removeAllPerson ();
		removeAllFoodInObjectContain ();
		GamePublic.currentState = GamePublic.GameState.GameRunning;

		if (isHelp) {
			construction ();
		} else {
			Debug.Log("start game with isHelp = false");
			addPersonRandom2 ();
			showTitleAnimation();
		}

		timeLabel.text = GamePublic.convertTimeToHumanReading(timeLeft);

		//init panel stock state
		foreach (Transform child in stockPanel.transform) {
			if (checkisFoodItem(child.gameObject)) {
                GameObject panelFood = GameObject.Find ("UI Root/Camera/Panel/Food/"+child.gameObject.tag);
                if(panelFood){
                    FoodItemManager foodItemManager = panelFood.GetComponent<FoodItemManager> ();
				    foodItemManager.activeAllItem ();
                }
			}
		}
		if(!isHelp){
			activeButtonRestock(false);
		}
	}

	/// <summary>
	/// Shows the title panel 540 units below centre. Update skips its whole body while any object
	/// tagged TitlePanel exists, so the timer and button states wait until that object is gone.
	/// </summary>
	public void showTitleAnimation(){
		GameObject titlePanel = Instantiate (Resources.Load ("Prefab/TitlePanel"),Vector3.zero,Quaternion.identity)as GameObject;
		GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
		titlePanel.transform.parent = Panel.transform;
		titlePanel.SetActive(true);
		titlePanel.transform.localScale = Vector3.one;
		titlePanel.transform.localPosition = new Vector3 (0f, -540f, 0f);
	}

	/// <summary>
	/// Collects the indices of empty slots and seats a customer, marked as first, in one chosen
	/// uniformly at random. If every slot is taken, city 1 level 1 still asks for slot 1, and
	/// addPersonAtIndex leaves an occupied slot unchanged.
	/// </summary>
	public void addPersonRandom2 () {
		List<int> addPerNumList = new List<int>();
		for (int i=0; i< personArray.Length; i++) {
			GameObject person = personArray[i];
			if(!person){
				addPerNumList.Add(i);
			}
		}
		if (addPerNumList.Count > 0) {
			int perPosition = UnityEngine.Random.Range(0, addPerNumList.Count);
			addPersonAtIndex (addPerNumList[perPosition],true);
			totalPerson ++;
		}else{
			if (GamePublic.current_city==1 && GamePublic.current_level==1){
				addPersonAtIndex (1,true);
				totalPerson ++;
				Debug.Log("radom list = 0");
			}
		}
	}

	/// <summary>
	/// With an empty array, it creates four slots and seats a first customer in slot 0, 1 or 2,
	/// because the integer Random.Range excludes its upper bound. It passes charNo only in that
	/// case. Otherwise it picks a random free slot with isFirst false and no charNo. When all four
	/// slots are taken, nobody is added.
	/// </summary>
	public void addPersonRandom (int charNo = 0) {
		if (personArray.Length == 0) {
			personArray = new GameObject[4];
			addPersonAtIndex (Random.Range(0, 3),true, charNo);
			totalPerson ++;
		} else {
			List<int> addPerNumList = new List<int> ();
			for (int i = 0; i < personArray.Length; i++) {
				GameObject person = personArray [i];
				if (!person) {
					addPerNumList.Add (i);
				}
			}
			if (addPerNumList.Count > 0) {
				int perPosition = Random.Range (0, addPerNumList.Count);
				addPersonAtIndex (addPerNumList [perPosition], false);
				totalPerson++;
			}
		}
	}

	/// <summary>
	/// Destroys every seated customer and nulls each slot, so the checks that treat null as a free
	/// seat see an empty room at once.
	/// </summary>
	public void removeAllPerson(){
		for (int i=0; i< personArray.Length; i++) {
			GameObject person = personArray[i];
			Destroy(person);
			personArray[i] = null;
		}
	}

	/// <summary>
	/// Only frees the slot or slots holding g; it does not destroy g, so destroying the customer is
	/// left to the caller.
	/// </summary>
	public void removePerson(GameObject g){
		for (int i=0; i< personArray.Length; i++) {
			if (personArray[i] == g) {
				personArray[i] = null;
			}
		}
	}

	public void showPauseMenu(){

		GameObject pausemenuPrefab = Instantiate (Resources.Load ("Prefab/PauseMenu"),Vector3.zero,Quaternion.identity)as GameObject;
		GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
		pausemenuPrefab.transform.parent = Panel.transform;
		pausemenuPrefab.SetActive(true);
		pausemenuPrefab.transform.localScale = Vector3.one;
		pausemenuPrefab.transform.localPosition = Vector3.zero;

	}

	/// <summary>
	/// Starts the tutorial at step 0. City 1 level 1 starts at step 13, so that level shows only
	/// the stock-panel and power-up hints (steps 13–19).
	/// </summary>
	public void construction(){
		helpb = 0;

		if (GamePublic.current_city == 1 && GamePublic.current_level==1) {
			helpb = 13;// train panel Add
		}
		nextHelp();
	}

	/// <summary>
	/// Tutorial state machine. Each branch handles the step now in helpb, and the counter is
	/// incremented at the end. Steps 0–12 teach building and serving a sandwich and using drinks.
	/// Steps 13–18 point at the stock panel and the three power-up buttons. Step 19 tears the
	/// tutorial down and calls startGame. Drag-end code calls this when the expected item is
	/// placed; helpb then names the next step, which the drag filters read.
	/// </summary>
	public void nextHelp(){
		Debug.Log ("NextHelp:" + helpb);
		if (helpb == 0) {
			// Step 0 seats a customer in slot 1 before the first hint appears. Any value outside
			// 0–19 falls through to the increment without showing anything.
			addPersonAtIndex (1, true);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B1"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpObject = helpPrefab;
		} else if (helpb == 1) {
			// Step 1 only removes hint B1. While helpb equals 1, the drag start throws away every
			// selection, so nothing can be placed until another call moves the counter on.
			Destroy(helpObject);
		} else if (helpb == 2) {
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B3"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = new Vector3(-0.61f,-252.49f,0f);
			helpObject = helpPrefab;
		} else if (helpb == 3) {
			Destroy(helpObject);

			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B4"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = new Vector3(0f,-240.76f,0f);
			helpObject = helpPrefab;
		} else if (helpb == 4) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B5"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = Vector3.zero;
			helpObject = helpPrefab;

		} else if (helpb == 5) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B6"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = new Vector3(0f,-177.9f,0f);
			helpObject = helpPrefab;
		} else if (helpb == 6) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B7"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = Vector3.zero;
			helpObject = helpPrefab;
		} else if (helpb == 7) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B8"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = Vector3.zero;
			helpObject = helpPrefab;
		} else if (helpb == 8) {
			// Step 8 clears every child of helpContainer as well as the tracked hint, so no hint
			// stays on screen while the player serves the tray.
			Destroy(helpObject);
			foreach (Transform child in helpContainer.transform) {
				Destroy(child.gameObject);
			}
		} else if (helpb == 9) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B9"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = Vector3.zero;
			helpObject = helpPrefab;
			// Anchoring to helpContainer lets the hint position itself relative to that container
			// rather than using a fixed offset.
			UIAnchor uiAnchor = helpPrefab.GetComponent<UIAnchor>();
			uiAnchor.container = helpContainer;
		} else if (helpb == 10) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B10"),Vector3.zero,Quaternion.identity)as GameObject;
			// Steps 10 and 11 are parented to drinkPanel, so the hints move with it when it
			// expands or hides.
			helpPrefab.transform.parent = drinkPanel.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = new Vector3(-349.5f,118f,0f);
			helpObject = helpPrefab;
		} else if (helpb == 11) {
			Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B11"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = drinkPanel.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = new Vector3(-380f,128f,0f);
			helpObject = helpPrefab;
		} else if (helpb == 12) {
			// Step 12 closes the drink panel if it is open. It then plants a plate carrying an
			// ErrorFood icon on the tray and sets currentFoodFail, staging a mistake. While the
			// flag is set, new drags are thrown away on release, and dragging the tray onto the
			// recycle bin ends the tutorial and clears it.
			Destroy(helpObject);

			if (drinkPanel.isExpand) {
				drinkPanel.hiddenDialog();
			}

			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B12"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.SetActive (true);
			helpPrefab.transform.localPosition = new Vector3(0f,-257.77f,0f);
			helpObject = helpPrefab;

			GameObject dia = Instantiate(Resources.Load("Prefab/Dia"), Vector3.zero,Quaternion.identity)as GameObject;
			dia.transform.parent = objectContain.transform;
			dia.transform.localPosition = Vector3.zero;
			dia.transform.localScale = Vector3.one;
			dia.GetComponent<UIWidget>().depth = 30;
			dia.SetActive(true);

			GameObject errorIcon = Instantiate(Resources.Load("Prefab/ErrorFood"),Vector3.one, Quaternion.identity)as GameObject;
			errorIcon.transform.parent = dia.transform;
			errorIcon.transform.localPosition= Vector3.zero;
			errorIcon.transform.localScale=Vector3.one;
			errorIcon.SetActive(true);
			currentFoodFail=true;
		} else if (helpb == 13) {
			Destroy(helpObject);
			helpObject = Instantiate (Resources.Load ("Prefab/Help/B13"),Vector3.zero,Quaternion.identity)as GameObject;
			helpObject.transform.parent = helpContainer.transform;
			helpObject.transform.localScale = Vector3.one;
			helpObject.transform.localPosition = Vector3.zero;
			helpObject.SetActive (true);
			UIAnchor uiAnchor = helpObject.GetComponent<UIAnchor>();
			uiAnchor.container = helpContainer;
		} else if (helpb == 14) {
			// From step 14 on, hints are removed with NGUITools.Destroy. Steps 14 and 15 are
			// parented to stockPanel at fixed offsets, so they stay lined up with its items.
			NGUITools.Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B14"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = stockPanel.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.transform.localPosition = new Vector3(-762f,261f,0f);
			helpPrefab.SetActive (true);
			helpObject = helpPrefab;
		} else if (helpb == 15) {
			NGUITools.Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B15"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = stockPanel.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.transform.localPosition = new Vector3(-177f,72f,0f);
			helpPrefab.SetActive (true);
			helpObject = helpPrefab;
		} else if (helpb == 16) {
			NGUITools.Destroy(helpObject);
			Debug.Log("step 16");
			// Step 16 toggles the stock panel before it anchors hint B16 to the freeze button.
			// Steps 17 and 18 anchor their hints to the restock and fast-maker buttons.
			stockPanel.toggleDialog();
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B16"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.transform.localPosition = Vector3.zero;
			helpPrefab.SetActive (true);
			helpObject = helpPrefab;
			UIAnchor uiAnchor = helpPrefab.GetComponent<UIAnchor>();
			uiAnchor.container = btnFreeeze;
		} else if (helpb == 17) {
			NGUITools.Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B17"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.transform.localPosition = Vector3.zero;
			helpPrefab.SetActive (true);
			helpObject = helpPrefab;
			UIAnchor uiAnchor = helpPrefab.GetComponent<UIAnchor>();
			uiAnchor.container = btnRestock;
		} else if (helpb == 18) {
			NGUITools.Destroy(helpObject);
			GameObject helpPrefab = Instantiate (Resources.Load ("Prefab/Help/B18"),Vector3.zero,Quaternion.identity)as GameObject;
			helpPrefab.transform.parent = helpContainer.transform;
			helpPrefab.transform.localScale = Vector3.one;
			helpPrefab.transform.localPosition = Vector3.zero;
			helpPrefab.SetActive (true);
			helpObject = helpPrefab;
			UIAnchor uiAnchor = helpPrefab.GetComponent<UIAnchor>();
			uiAnchor.container = btnFastMaker;
		} else if (helpb == 19) {
			// Step 19 destroys helpContainer itself, so later tutorial hints have no container. It
			// closes the stock panel if it is open, clears isHelp and starts the normal day.
			NGUITools.Destroy(helpObject);
			NGUITools.Destroy(helpContainer);
			if(stockPanel.isExpand){
				stockPanel.hiddenDialog();
			}
			isHelp = false;
			startGame();
		}
		helpb++;
	}

	/// <summary>
	/// Seats a Character1 prefab in slot index only when that slot is null; an occupied slot is
	/// left alone. The slots are allocated on first use. An index of 4 or more throws on the array
	/// read before anything is created. loadCharNo is set only for CharNo &gt; 0, so 0 leaves the
	/// prefab's own choice.
	/// </summary>
	void addPersonAtIndex(int index, bool isFirst, int CharNo = 0){

		Debug.Log ("Add person at index: " + index);

		if (personArray.Length == 0) {
			personArray = new GameObject[4];
		}

		GameObject oldPerson = personArray [index];

		if (oldPerson == null) {
			GameObject Panel = GameObject.Find ("UI Root/Camera/Panel");
			GameObject newPerson = Instantiate (Resources.Load ("Prefab/Character1"), Vector3.zero, Quaternion.identity)as GameObject;
			newPerson.transform.parent = Panel.transform;
			newPerson.transform.localScale = Vector3.one;
			MyCharacterController myCharacterController = newPerson.GetComponent<MyCharacterController> ();
			if(CharNo>0){
				myCharacterController.loadCharNo = CharNo;
			}
			myCharacterController.characterPos=index;
			newPerson.SetActive (true);
			if (isFirst) {
				myCharacterController.isFirst = true;
			}
			personArray [index] = newPerson;
			// Each slot has a fixed x position on the panel at y 100: slot 0 at -268.4, slot 1 at
			// -68.4, slot 2 at 142 and slot 3 at 331.4. An index not handled by the switch keeps
			// the origin.
			switch (index) {
			case 0:
				newPerson.transform.localPosition = new Vector3 (-268.4f, 100, 0f);
				break;
			case 1:
				newPerson.transform.localPosition = new Vector3 (-68.4f, 100, 0f);
				break;
			case 2:
				newPerson.transform.localPosition = new Vector3 (142, 100, 0f);
				break;
			case 3:
				newPerson.transform.localPosition = new Vector3 (331.4f, 100, 0f);
				break;
			}
		}
	}

	/// <summary>
	/// Fills every empty slot with a new customer at y 124, using the same x positions as
	/// addPersonAtIndex. It does not set characterPos, isFirst or loadCharNo on the new
	/// MyCharacterController.
	/// </summary>
	void updatePerson () {
		Debug.Log ("update Person");
		if (personArray.Length == 0) {
			personArray = new GameObject[4];
		}

		for (int i=0; i< personArray.Length; i++) {
			GameObject oldPerson = personArray[i];
			if(oldPerson == null){
				GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
				GameObject newPerson = Instantiate(Resources.Load("Prefab/Character1"),Vector3.zero,Quaternion.identity)as GameObject;
				newPerson.transform.parent = Panel.transform;
				newPerson.transform.localScale = Vector3.one;
				newPerson.SetActive(true);
				personArray[i] = newPerson;
				switch (i) {
				case 0:
					newPerson.transform.localPosition = new Vector3(-268.4f,124f,0f);
					break;
				case 1:
					newPerson.transform.localPosition = new Vector3(-68.4f,124f,0f);
					break;
				case 2:
					newPerson.transform.localPosition = new Vector3(142,124f,0f);
					break;
				case 3:
					newPerson.transform.localPosition = new Vector3(331.4f,124f,0f);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Unity's overloaded bool test treats destroyed customers as absent, so this returns true only
	/// while at least one live customer remains.
	/// </summary>
	bool checkPersonContain(){
		for (int i=0; i< personArray.Length; i++) {
			GameObject person = personArray[i];
			if(person){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Runs once per frame after the title panel is gone. The countdown runs only while the state
	/// is GameRunning and the tutorial is off. Either case then updates the fast-maker button from
	/// the customers' pending food requests.
	/// </summary>
	void Update()
	{
		GameObject titlePanel = GameObject.FindGameObjectWithTag ("TitlePanel");
		if (titlePanel) {
			//dung tgian cho animation cua title xuat hien moi lam gi
		} else {
			if (GamePublic.currentState == GamePublic.GameState.GameRunning && !isHelp) {
				timeLeft -= Time.deltaTime;
				// A day ends when time runs out or, on level 0, once two customers have been
				// added. On timeout, the AddPersonController component on this object is
				// destroyed. GameOver fires only when the state is not already GameOver and no
				// customer is left in any slot, so it waits for the room to empty.
				if (timeLeft <= 0.0f || (totalPerson == 2 && GamePublic.current_level == 0)) {
					if (timeLeft <= 0.0f) {
						Destroy (gameObject.GetComponent<AddPersonController>());
						timeLabel.text = "00:00";
					} else {
						timeLabel.text = GamePublic.convertTimeToHumanReading (timeLeft);
					}

					if (GamePublic.currentState != GamePublic.GameState.GameOver && !checkPersonContain()) {
						GameOver ();
					}
				} else {
					timeLabel.text = GamePublic.convertTimeToHumanReading (timeLeft);
				}
			}

			// The tutorial never counts down, so the label shows a fixed 02:00.
			if (isHelp) {
				timeLabel.text = "02:00";
			}

			int foodNeedMakes = 0;
			foreach (GameObject person in personArray) {
				if(person){
					MyCharacterController myCharacterController = person.GetComponent<MyCharacterController>();
					if(myCharacterController.foodRequest){
						foodNeedMakes++;
					}
				}
			}
			// Outside the tutorial, fast maker is enabled only while at least one customer has a
			// food request. In the tutorial, it is forced on when nobody is waiting and otherwise
			// keeps its last state.
			if (foodNeedMakes == 0) {
				if(!isHelp){
					btnFastMaker.GetComponent<UIButton>().isEnabled = false;
				}else{
					btnFastMaker.GetComponent<UIButton>().isEnabled = true;
				}
			} else {
				if(!isHelp){
					btnFastMaker.GetComponent<UIButton>().isEnabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Ends the day in a fixed order. It pauses the music, bumps the counters, shows the rating or
	/// training popup, saves the game-over index and switches state to GameOver. It then settles
	/// totalMoney and runs the pass check, which can return early. On a pass it shows the result
	/// panel, saves best profit and stars, updates the starpacker counters and unlocks the next
	/// day.
	/// </summary>
	void GameOver () {
		bool isLevelDone = false;
		Debug.Log ("gameover show");
		GameObject backgroundMusic = GameObject.Find("BackgroundMusic");
		AudioSource audioSrc = backgroundMusic.transform.GetComponent<AudioSource>();
		audioSrc.Pause(); // tắt nhạc nền
		int indexStarpacker1 = 0;
		int indexStarpacker2 = 0;
		int currentGameOverTimes = 1;
		// The saved game-over count defaults to 1 when the key is missing, is incremented, and is
		// saved back under "gameoverIndex".
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=gameoverIndex")) {
			currentGameOverTimes = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=gameoverIndex");
		}
		countGameOverRating++;
		Debug.Log("dem index gameOverRating"+countGameOverRating);
		// City 1 level 9 shows the training-done popup with the current coins and gems only once,
		// guarded by the isRatingDoneTraining key. Every other level passes the running
		// countGameOverRating to showCustomRate.
		if (GamePublic.current_level==9 && GamePublic.current_city==1){
			if(!ES2.Exists(GamePublic.sceneObjectFile+"?tag=isRatingDoneTraining")){
				Debug.Log("COINNN GEMSSS:"+GamePublic.getCoins()+":"+GamePublic.getGems());
				GamePublic.showDoneTrainingPopup(GamePublic.getCoins(),GamePublic.getGems());
				ES2.Save<bool>(true,GamePublic.sceneObjectFile+"?tag=isRatingDoneTraining");
			}
		}else{
			GamePublic.showCustomRate(countGameOverRating);
			Debug.Log("show Rating menu");
		}
		currentGameOverTimes++;
		ES2.Save<int>(currentGameOverTimes, GamePublic.sceneObjectFile+"?tag=gameoverIndex");
		ES2.Save<int>(currentGameOverTimes++, GamePublic.sceneObjectFile+"?tag=gameoverIndex");
		GamePublic.currentState = GamePublic.GameState.GameOver;

		long totalMoney = 0;
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=totalMoney" + GamePublic.selectProfile)) {
			totalMoney = ES2.Load<long> (GamePublic.sceneObjectFile + "?tag=totalMoney" + GamePublic.selectProfile);
		}
		// The type-1 power-up for this city adds 10 % of the day's net, rounded up. For example,
		// 200 earned and -30 expenses gives 170 × 0.1 = 17. A net of 175 gives 17.5, which rounds
		// up to 18.
		float bonus = 0;
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 1)) {
            bonus = 0.1f;
		}
		int addMoney = (int)(Mathf.Ceil((moneyEarner + expenses) * bonus));

		// totalMoney is the chosen profile's balance, saved under "totalMoney" + selectProfile. addCoin
		// already wrote profiles "1" and "2" through, so the day's net is added here for slot 0 only.
		// The level goal below is checked against it.
		totalMoney = totalMoney + (GamePublic.selectProfile == string.Empty ? moneyEarner + expenses : 0) + addMoney;

		// The total is saved before the pass check, so the bonus and any empty-profile net are
		// kept even when the level is failed.
		ES2.Save<long> (totalMoney, GamePublic.sceneObjectFile + "?tag=totalMoney" + GamePublic.selectProfile);

		if (totalPerson > 0) {
			AudioClip gameOverSound = Resources.Load ("Sound/wrong",typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(gameOverSound);
			// The pass check needs an average of at least 0.8 stars per customer and a total of at
			// least the level goal. For example, 3 stars over 5 customers is 0.6 and fails. On
			// failure it shows the failure panel and, unless isStartpacker is saved, resets both
			// starpacker counters and shows the Startpacker offer. Either way it returns, so
			// stars, best profit and unlocks are not saved.
			float totalStarRate = (float)totalStar / totalPerson;
			if (totalStarRate < 0.8f || totalMoney < GamePublic.getGoalInlevel () ) {
				GameObject gamewrongPrefabInstance = Instantiate (gamewrongPrefab, Vector3.one, Quaternion.identity)as GameObject;
				GameObject Panel = GameObject.Find("Panel");
				gamewrongPrefabInstance.transform.parent = Panel.transform;
				gamewrongPrefabInstance.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
				gamewrongPrefabInstance.transform.localPosition = Vector3.one;
				gamewrongPrefabInstance.SetActive(true);

				if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=isStartpacker")) {
					return;
				}
				ES2.Save<int> (0, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker1");
				ES2.Save<int> (0, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker2");
				GameObject startpackerPrefab = Instantiate (Resources.Load ("Prefab/Startpacker"), Vector3.one, Quaternion.identity)as GameObject;
				startpackerPrefab.transform.parent = Panel.transform;
				startpackerPrefab.transform.localPosition = new Vector3(-20f,40f,0f);
				startpackerPrefab.transform.localScale = Vector3.one;
				startpackerPrefab.SetActive (true);
				return;
			}
			Debug.Log ("Level may day::::" + GamePublic.current_level);
			// Passing level 0 forces three stars further down, whatever the ratio.
			if (GamePublic.current_level == 0) {
				isLevelDone = true;
			}
		}
		
		timeLeft = 0.0f;

		// expenses becomes positive here. The type-3 power-up removes 20 % of it, truncated by the
		// int cast. For example, 33 gives 6.6, the cast removes 6, and 27 is left.
		expenses = -expenses;
		float bonusForAvoidExpense = 0;
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=unlockPower" + GamePublic.current_city + "type" + 3)) {
			bonusForAvoidExpense = 0.2f * expenses;
		}
		expenses = expenses - (int)bonusForAvoidExpense;


		GameObject gameOverPrefabInstance = Instantiate (gameOverPrefab, Vector3.one, Quaternion.identity)as GameObject;
		GameObject canvas = GameObject.Find("Panel");
		gameOverPrefabInstance.transform.parent = canvas.transform;
		gameOverPrefabInstance.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		gameOverPrefabInstance.transform.localPosition = Vector3.one;
		gameOverPrefabInstance.SetActive (true);

		GameOverController gameOverController = gameOverPrefabInstance.transform.GetComponent<GameOverController> ();
		gameOverController.moneyEarner.text = moneyEarner + "";
		gameOverController.expenses.text = expenses + "";
		gameOverController.profit.text = (moneyEarner - expenses)+"";
		// Profit is earnings minus the now-positive expenses. Best profit is saved per level code
		// (level + 10 × city) only when it is higher, and the panel shows the larger of the saved
		// and current values.
		int currentProfit = moneyEarner - expenses;
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=bestProfit" + (GamePublic.current_level + 10 * GamePublic.current_city))) {
			int oldBestProfit = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=bestProfit" + (GamePublic.current_level + 10 * GamePublic.current_city));
			if (currentProfit > oldBestProfit) {
				ES2.Save<int> (currentProfit, GamePublic.sceneObjectFile + "?tag=bestProfit" + (GamePublic.current_level + 10 * GamePublic.current_city));
			} else {
				currentProfit = oldBestProfit;
			}
		} else {
			ES2.Save<int> (currentProfit, GamePublic.sceneObjectFile + "?tag=bestProfit" + (GamePublic.current_level + 10 * GamePublic.current_city));
		}
		gameOverController.bestProfit.text = currentProfit + "";
		gameOverController.totalMoney.text = totalMoney + "";

		int starEarner = 0;
		Debug.Log ("totalStar:::" + totalStar);
		Debug.Log ("(float)totalPerson:::" + totalPerson);
		Debug.Log ("So star trong day 1 bieu thuccc:::" + (float)totalStar / totalPerson);
		// The star count is the rounded average. A ratio above 2.0 is then raised to 3, so 2.2
		// stars per customer (which rounds to 2) still yields three stars.
		if (totalPerson > 0) {
			starEarner = Mathf.RoundToInt ((float)totalStar / totalPerson);
		}
		if (isLevelDone) {
			starEarner = 3;
			isLevelDone = false;
			Debug.Log ("So star trong day 1 isLevelDone:::" + starEarner);
		}

		if (starEarner >= 3 || (float)totalStar / totalPerson > 2.0f) {
			starEarner = 3;
			Debug.Log ("So star trong day 1 la:::" + starEarner);
			// Until isStartpacker is saved, three-star days increase indexShowStarpacker2. Every
			// fifth one (5, 10, …) resets both counters and shows the Startpacker offer.
			if (!ES2.Exists (GamePublic.sceneObjectFile + "?tag=isStartpacker")) {
				if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=indexShowStarpacker2")) {
					indexStarpacker2 = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=indexShowStarpacker2");
				}
				indexStarpacker2++;
				ES2.Save<int> (indexStarpacker2, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker2");
				Debug.Log ("index hien thi starpacker indexShowStarpacker2 " + indexStarpacker2);
				if (indexStarpacker2 > 0 && indexStarpacker2 % 5 == 0) {
					ES2.Save<int> (0, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker1");
					ES2.Save<int> (0, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker2");
					if (!ES2.Exists (GamePublic.sceneObjectFile + "?tag=isStartpacker")) {
						GameObject startpackerPrefab = Instantiate (Resources.Load ("Prefab/Startpacker"), Vector3.one, Quaternion.identity)as GameObject;
						startpackerPrefab.transform.parent = canvas.transform;
						startpackerPrefab.transform.localPosition = Vector3.zero;
						startpackerPrefab.transform.localScale = Vector3.one;
						startpackerPrefab.SetActive (true);
					}
				}
			}
		}

		// Days with two stars or fewer increase indexShowStarpacker1, and every second one resets
		// both counters and shows the offer. These days are counted separately from three-star
		// days.
		if (starEarner <= 2 && !ES2.Exists (GamePublic.sceneObjectFile + "?tag=isStartpacker")) {
			if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=indexShowStarpacker1")) {
				indexStarpacker1 = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=indexShowStarpacker1");
			}
			indexStarpacker1++;
			ES2.Save<int> (indexStarpacker1, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker1");
			Debug.Log ("index hien thi starpacker indexShowStarpacker1 " + indexStarpacker1);
			if (indexStarpacker1 > 0 && indexStarpacker1 % 2 == 0) {
				ES2.Save<int> (0, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker1");
				ES2.Save<int> (0, GamePublic.sceneObjectFile + "?tag=indexShowStarpacker2");
				if (!ES2.Exists (GamePublic.sceneObjectFile + "?tag=isStartpacker")) {
					GameObject startpackerPrefab = Instantiate (Resources.Load ("Prefab/Startpacker"), Vector3.one, Quaternion.identity)as GameObject;
					startpackerPrefab.transform.parent = canvas.transform;
					startpackerPrefab.transform.localPosition = Vector3.zero;
					startpackerPrefab.transform.localScale = Vector3.one;
					startpackerPrefab.SetActive (true);
				}
			}
		}

		// Stars are saved per level code and profile and are only ever raised. For example, a
		// saved 2 followed by a new 1 keeps 2.
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=totalStar" + (GamePublic.current_level + 10 * GamePublic.current_city)+GamePublic.selectProfile)) {
			int oldStarEarner = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=totalStar" + (GamePublic.current_level + 10 * GamePublic.current_city)+GamePublic.selectProfile);
			if (oldStarEarner < starEarner) {
				ES2.Save<int> (starEarner, GamePublic.sceneObjectFile + "?tag=totalStar" + (GamePublic.current_level + 10 * GamePublic.current_city)+GamePublic.selectProfile);
			}
		} else {
			ES2.Save<int> (starEarner, GamePublic.sceneObjectFile + "?tag=totalStar" + (GamePublic.current_level + 10 * GamePublic.current_city)+GamePublic.selectProfile);
		}
		gameOverController.updateScreenStar (starEarner);
		//unlock lastday
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (GamePublic.current_level+1 + 10 * GamePublic.current_city)+GamePublic.selectProfile)) {
			bool isUnlock = ES2.Load<bool> (GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (GamePublic.current_level+1 + 10 * GamePublic.current_city)+GamePublic.selectProfile);
			if(!isUnlock){
				ES2.Save<bool>(true,GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+(GamePublic.current_level+1 + 10 * GamePublic.current_city)+GamePublic.selectProfile);
			}
		} else {
			ES2.Save<bool>(true,GamePublic.sceneObjectFile+"?tag=lastDayUnlock"+(GamePublic.current_level+1 + 10 * GamePublic.current_city)+GamePublic.selectProfile);
		}
		Debug.Log ("So lan gameOver" + currentGameOverTimes);
	}

	/// <summary>
	/// GamePause and GameResume only switch the shared state. Update's countdown and both drag
	/// handlers check for GameRunning.
	/// </summary>
	public void GamePause(){
		Debug.Log ("Paused");
		GamePublic.currentState = GamePublic.GameState.GamePause;
	}

	public void GameResume(){
		GamePublic.currentState = GamePublic.GameState.GameRunning;
	}

	/// <summary>
	/// Registers a pan recognizer. The recognized event runs while the finger moves: if nothing is
	/// held, it chooses what to pick up, and it then moves the held object to the touch. The
	/// complete event, on release, decides where the held object lands. Both handlers share
	/// currentSelectObject and khayItem.
	/// </summary>
	void OnEnable() {
		TKPanRecognizer panGest = new TKPanRecognizer();
		panGest.gestureRecognizedEvent += (r) =>{

			if (currentSelectObject == null && GamePublic.currentState == GamePublic.GameState.GameRunning) {
				// Drinks can be picked only while the drink panel is open and either the tutorial
				// is off or it is past step 9. While the stock panel is open, nothing can be
				// picked.
				if(drinkPanel.isExpand && (!isHelp || helpb >9)){
					Debug.Log("drink panel select");
					// Only the first dock item under the touch is considered, and the search stops
					// there even if that item is out of stock. The copy is made from its last
					// child whose tag is neither Progress nor Untagged.
					foreach(GameObject dItem in drinkPanel.DockItem){
						if (IsInRect (NGUIObjectToRect (dItem), UICamera.lastTouchPosition)) {
							ItemManager itemManager = dItem.GetComponent<ItemManager>();
							if(itemManager.numItem > 0 )
							{
								GameObject itemDrink = null;
								foreach(Transform child in dItem.transform){
									if(child.gameObject.tag!="Progress" && child.gameObject.tag!="Untagged"){
										itemDrink = child.gameObject;
										Debug.Log("Select Drink:"+itemDrink.tag);
									}
								}
								if(itemDrink!=null){
									currentSelectObject = Instantiate(itemDrink, Vector3.one, Quaternion.identity)as GameObject;
									currentSelectObject.transform.parent=panelSelect.transform;
									currentSelectObject.transform.localScale=new Vector3(1.2f,1.2f,1.2f);
									currentSelectObject.SetActive(true);
								}
							}
							break;
						}
					}
				}else if(stockPanel.isExpand){

				}else{
					Debug.Log("Else");
					// The first hit area under the touch decides the pick; the break after the
					// switch stops the search there.
					foreach(GameObject invisibleObj in invisibleObjectSelect){
						if (IsInRect (NGUIObjectToRect (invisibleObj), UICamera.lastTouchPosition)) {
							switch(invisibleObj.tag){
							// The plate copy takes the newest plate skin ("_display_1" variant)
							// and draws at depth 29.
							case "Dia" : 
								currentSelectObject = Instantiate(Resources.Load("Prefab/Dia"), Vector3.zero,Quaternion.identity)as GameObject;

								if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestPlate")) {
									currentSelectObject.GetComponent<UITexture> ().mainTexture = Resources.Load<Texture>  ("Game Play/" + ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestPlate") + "_display_1");
								}
								currentSelectObject.GetComponent<UITexture>().depth = 29;
								break;
							case "Buns" :
								Debug.Log("Buns Buns");
								FoodItemManager fBread = invisibleObj.GetComponent<FoodItemManager> ();
								// A bun is taken only when stock is available. removeItem takes
								// one unit, and khayItem remembers the source so that a rejected
								// drop can return it. The Bakery1 prefab keeps only its Bakery1
								// and Bakery2 children. Destroy is deferred to the end of the
								// frame, so the indexed loop still visits every child.
								if(fBread.isAvailableItem()){
									fBread.removeItem();
									khayItem = invisibleObj;
									currentSelectObject = Instantiate(Resources.Load("Prefab/Bakery1"), Vector3.zero,Quaternion.identity)as GameObject;
									for (var i = 0; i < currentSelectObject.transform.childCount; i++)
									{
										var go = currentSelectObject.transform.GetChild(i).gameObject;
										if(go.tag!="Bakery1" && go.tag!="Bakery2"){
											Destroy(go);
										}
										
									}
								}
								break;
							case "Meat" :
							case "Meat1":	
							case "Tomato" :
							case "Cucumber" :
							case "Cheese" :
							case "Lectuce" :
								FoodItemManager fObject = invisibleObj.GetComponent<FoodItemManager> ();
								Debug.Log(invisibleObj.name);
								if(fObject.isAvailableItem()){
									fObject.removeItem();
									khayItem = invisibleObj;
									// Ingredient prefabs are loaded by tag; for example, a Tomato
									// area spawns "Prefab/Tomato".
									currentSelectObject = Instantiate(Resources.Load("Prefab/"+invisibleObj.tag), Vector3.zero,Quaternion.identity)as GameObject;
								}
								break;
							case "BatNho" :
								currentSelectObject = Instantiate(Resources.Load("Prefab/Batnho"), Vector3.zero,Quaternion.identity)as GameObject;
								break;
							case "BatLon" :
								currentSelectObject = Instantiate(Resources.Load("Prefab/Batlon"), Vector3.zero,Quaternion.identity)as GameObject;
								if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=newestLargerBowl")) {
									Debug.Log(ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestLargerBowl"));
									currentSelectObject.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>  ("Game Play/" + ES2.Load<string> (GamePublic.sceneObjectFile + "?tag=newestLargerBowl") + "_display_1");
								}

								// The large bowl copy takes the newest bowl skin and draws at
								// depth 41, above the plate's 29.
								currentSelectObject.GetComponent<UITexture>().depth = 41;
								break;
							case "Noi-Soup-Big" :
								currentSelectObject = Instantiate(Resources.Load("Prefab/Thia-Soup-Big"), Vector3.zero,Quaternion.identity)as GameObject;
								break;
							case "Noi-Soup-Small" :
								currentSelectObject = Instantiate(Resources.Load("Prefab/Thia-Soup-Small"), Vector3.zero,Quaternion.identity)as GameObject;
								break;
							}
							// Tutorial filter on the new pick. At step 1 everything is dropped. At
							// steps 3–7 only the tag the hint asks for is kept (Dia, Buns, Meat,
							// Cheese, Lectuce in turn), and at step 13 only ObjectSelectIndex.
							// Every other tutorial step drops the pick. Any stock that was taken
							// is returned through reActiveItem, except a kept bun or meat at its
							// own step, whose source must stay in khayItem.
							if(currentSelectObject!=null && helpb==1){
								Destroy(currentSelectObject);
								currentSelectObject=null;
								if(khayItem){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							}else if(currentSelectObject!=null && helpb==3){
								if(currentSelectObject.tag!="Dia"){
									Destroy(currentSelectObject);
									currentSelectObject=null;
								}
								if(khayItem){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							} else if(currentSelectObject!=null && helpb==4){
								if(currentSelectObject.tag!="Buns"){
									Destroy(currentSelectObject);
									currentSelectObject=null;
								}
								if(khayItem && khayItem.tag!="Buns"){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							} else if(currentSelectObject!=null && helpb==5){
								if(currentSelectObject.tag!="Meat"){
									Destroy(currentSelectObject);
									currentSelectObject=null;
								}
								if(khayItem && khayItem.tag!="Meat"){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							} else if(currentSelectObject!=null && helpb==6){
								if(currentSelectObject.tag!="Cheese"){
									Destroy(currentSelectObject);
									currentSelectObject=null;
								}
								if(khayItem && khayItem.tag!="Cheese"){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							} else if(currentSelectObject!=null && helpb==7){
								if(currentSelectObject.tag!="Lectuce"){
									Destroy(currentSelectObject);
									currentSelectObject=null;
								}
								if(khayItem && khayItem.tag!="Lectuce"){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							}else if(currentSelectObject!=null && helpb==13){
								if(currentSelectObject.tag!="ObjectSelectIndex"){
									Destroy(currentSelectObject);
									currentSelectObject=null;
								}
								if(khayItem){
									FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
									fItemManager.reActiveItem();
									khayItem=null;
								}
							}else if(isHelp){
								Destroy(currentSelectObject);
								currentSelectObject=null;
								if(khayItem){
								FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
								fItemManager.reActiveItem();
								khayItem=null;
								}
							}
							break;
						}
					}
					// Picked copies are moved under panelSelect and enlarged: 1.7× for food items
					// and 1.5× for everything else.
					if(currentSelectObject!=null){
						currentSelectObject.transform.parent=panelSelect.transform;
						if(checkisFoodItem(currentSelectObject)){
							currentSelectObject.transform.localScale = new Vector3(1.7f,1.7f,1.7f);
						}else{
							currentSelectObject.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
						}
						currentSelectObject.SetActive(true);
					}else if(currentSelectObject == null){//select objectContain 
						// With nothing else picked, the tray itself becomes the held object, not a
						// copy. This is allowed outside the tutorial and at steps 8 and 13. The
						// release code puts it back in place rather than destroying it.
						if (IsInRect (NGUIObjectToRect (objectContain), UICamera.lastTouchPosition)) {
							if(helpb==8 || !isHelp || helpb==13){
								currentSelectObject=objectContain;
							}

						}

					}
				}

			}

			if(currentSelectObject!=null){
				// The held object follows the last touch through the UI camera's ray origin.
				Vector3 newPos = UICamera.currentCamera.ScreenPointToRay(UICamera.lastTouchPosition).origin;
				currentSelectObject.transform.position = newPos;
			}
			return;
		};
		
		panGest.gestureCompleteEvent += (r) =>{
					// Stays true unless the release adds something to the tray. The cleanup at the
					// end uses it to choose between returning stock and keeping it spent.
					bool fail=true;
					// After a mistake, any newly dragged item other than the tray itself is
					// discarded on release and its stock returned. The tray can still be moved to the bin.
					if(currentFoodFail && currentSelectObject && currentSelectObject.tag!="ObjectSelectIndex"){
						Destroy(currentSelectObject);
						currentSelectObject=null;
						if(khayItem){
							FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
							fItemManager.reActiveItem();
							khayItem=null;
						}
					}
					if(currentSelectObject!=null){
						
						if (GamePublic.currentState == GamePublic.GameState.GameRunning) {
							
							Debug.Log("drink Expand:" + drinkPanel.isExpand);
							
							// With the drink panel open, a drink counts only when dropped on a
							// customer whose drinkRequest has the same tag and who has read the
							// menu. The first dock item with that tag loses one unit, and the
							// customer receives removeDrinkRequest. The search stops at the first
							// customer under the touch.
							if(drinkPanel.isExpand){
								Debug.Log("Select Object:"+currentSelectObject.tag);
								foreach(GameObject personArrayChild in personArray) {
									if(personArrayChild){
										if (IsInRect (NGUIObjectToRect (personArrayChild), UICamera.lastTouchPosition)) {
											Debug.Log("person eat");
											MyCharacterController myCharacterController = personArrayChild.GetComponent<MyCharacterController>();
											if(myCharacterController.drinkRequest!=null && 
												myCharacterController.drinkRequest.tag == currentSelectObject.tag &&
												myCharacterController.isReadMenu){
												foreach(GameObject itemDrink in drinkPanel.DockItem){
													if(itemDrink.tag == currentSelectObject.tag){
														ItemManager dItemManager = itemDrink.GetComponent<ItemManager>();
														dItemManager.updateNumitem(dItemManager.numItem-1);
														break;
													}
													
												}
												personArrayChild.SendMessage("removeDrinkRequest");
											}
											break;
										}
									}
								}

							} else if (IsInRect (NGUIObjectToRect (khay), UICamera.lastTouchPosition) && currentSelectObject.tag !="ObjectSelectIndex") {

								Debug.Log("====In Khay====");
								Vector3 objectContainPos = new Vector3(0,-250,0);
								// A placement the rules reject is still put on the tray, so the
								// mistake stays visible. An ingredient becomes its SubFood prefab,
								// or its Salad_ version when a large bowl is present and the tag
								// is not Meat. Other items are copied. An ErrorFood icon, the
								// mistake sound and currentFoodFail follow, so serving stays
								// blocked until the tray is cleared.
								if(!checkContaintObjectAvaible(currentSelectObject)){
									Debug.Log("contain not found");
									GameObject currentSelectObjectOnKhay=null;
									if(currentSelectObject.tag=="Meat" || 
									   currentSelectObject.tag=="Meat1" || 
									   currentSelectObject.tag=="Tomato" || 
									   currentSelectObject.tag=="Cucumber" || 
									   currentSelectObject.tag=="Cheese" || 
									   currentSelectObject.tag=="Lectuce"){
										if(getChildByTag(objectContain,"BatLon") && currentSelectObject.tag!="Meat"){
											currentSelectObjectOnKhay = Instantiate(Resources.Load("Prefab/SubFood/Salad_"+currentSelectObject.tag), Vector3.one,Quaternion.identity)as GameObject;
										}else{
											currentSelectObjectOnKhay = Instantiate(Resources.Load("Prefab/SubFood/"+currentSelectObject.tag), Vector3.one,Quaternion.identity)as GameObject;
										}
										// Lights the restock button when the source has at most
										// one active child left. Like the matching check after a
										// valid drop, it reads the stock source recorded at pick
										// time.
										if(khayItem.GetComponent<FoodItemManager>().getActiveChildCount()<=1){
											activeButtonRestock(true);
										}
									}else{
										currentSelectObjectOnKhay = Instantiate(currentSelectObject, Vector3.one,Quaternion.identity)as GameObject;
									}


									currentSelectObjectOnKhay.transform.parent = objectContain.transform;
									currentSelectObjectOnKhay.transform.localPosition =Vector3.zero;
									currentSelectObjectOnKhay.transform.localScale = Vector3.one;
									currentSelectObjectOnKhay.SetActive(true);
									fail=false;
									
									GameObject errorIcon = Instantiate(Resources.Load("Prefab/ErrorFood"),Vector3.one, Quaternion.identity)as GameObject;
									errorIcon.transform.parent = currentSelectObjectOnKhay.transform;
									errorIcon.transform.localPosition = Vector3.zero;
									errorIcon.transform.localScale = Vector3.one;
									errorIcon.SetActive(true);
									NGUITools.PlaySound(mistakeSound);
									currentFoodFail=true;
								}else{
									Debug.Log("check contain");
									GameObject currentSelectObjectOnKhay;
									if(currentSelectObject.tag=="Meat" || 
									   currentSelectObject.tag=="Meat1" || 
									   currentSelectObject.tag=="Tomato" || 
									   currentSelectObject.tag=="Cucumber" || 
									   currentSelectObject.tag=="Cheese" || 
									   currentSelectObject.tag=="Lectuce" ||
									   currentSelectObject.tag=="Buns"){
										NGUITools.PlaySound(addIngredientSound);
										// In a large bowl, the first lettuce uses Salad_Lectuce1
										// and later lettuce uses Salad_Lectuce. Every other
										// ingredient uses Salad_<tag>, so the salad shows layers.
										if(getChildByTag(objectContain,"BatLon")){
											if(currentSelectObject.tag=="Lectuce" && getChildByTag(objectContain,"Salad_Lectuce")==null){
												currentSelectObjectOnKhay = Instantiate(Resources.Load("Prefab/SubFood/Salad_Lectuce1"), Vector3.one,Quaternion.identity)as GameObject;
											}else{
												currentSelectObjectOnKhay = Instantiate(Resources.Load("Prefab/SubFood/Salad_"+currentSelectObject.tag), Vector3.one,Quaternion.identity)as GameObject;
											}
										}else if(currentSelectObject.tag == "Buns"){
											currentSelectObjectOnKhay = Instantiate(currentSelectObject,Vector3.one,Quaternion.identity)as GameObject;
										}else{
											currentSelectObjectOnKhay = Instantiate(Resources.Load("Prefab/SubFood/"+currentSelectObject.tag), Vector3.one,Quaternion.identity)as GameObject;
										}
										currentSelectObjectOnKhay.transform.parent = objectContain.transform;
										currentSelectObjectOnKhay.transform.localPosition = Vector3.zero;
										currentSelectObjectOnKhay.transform.localScale = Vector3.one;
										currentSelectObjectOnKhay.SetActive(true);
										//Ket qua cuoi cung cua 1 list ban sandwich
										if(!checkBakeryFomula()){
											GameObject errorIcon = Instantiate(Resources.Load("Prefab/ErrorFood"),Vector3.one, Quaternion.identity)as GameObject;
											errorIcon.transform.parent = currentSelectObjectOnKhay.transform;
											errorIcon.transform.localPosition = Vector3.zero;
											errorIcon.transform.localScale = Vector3.one;
											errorIcon.SetActive(true);
											NGUITools.PlaySound(mistakeSound);
											currentFoodFail = true;
										}
										fail = false;

										if(khayItem.GetComponent<FoodItemManager>().getActiveChildCount()<=1){
											activeButtonRestock(true);
										}
									}else if(currentSelectObject.tag=="Thia-Soup-Small" || currentSelectObject.tag=="Thia-Soup-Big"){
										NGUITools.PlaySound(addSoupSound);
										Debug.Log("cococo");
										foreach(Transform child in objectContain.transform){
											if(child.gameObject.tag == "BatNho"){
												Destroy(child.gameObject);
												GameObject soupView=null;
												if(currentSelectObject.tag=="Thia-Soup-Small"){
													soupView = Instantiate(Resources.Load("Prefab/Batnho-smallsoup"), Vector3.one,Quaternion.identity)as GameObject;
												}else if(currentSelectObject.tag=="Thia-Soup-Big"){
													soupView = Instantiate(Resources.Load("Prefab/Batnho-bigsoup"), Vector3.one,Quaternion.identity)as GameObject;
												}
												soupView.transform.parent = objectContain.transform;
												soupView.transform.localPosition = Vector3.zero;
												soupView.transform.localScale = new Vector3(1.3f,1.3f,1f);
												soupView.SetActive(true);
												break;
											}
										}
									}else{
										Debug.Log("tag:"+currentSelectObject.tag);
										currentSelectObjectOnKhay = Instantiate(currentSelectObject, Vector3.one,Quaternion.identity)as GameObject;
										currentSelectObjectOnKhay.transform.parent = objectContain.transform;
										currentSelectObjectOnKhay.transform.localPosition = Vector3.zero;
										currentSelectObjectOnKhay.transform.localScale = Vector3.one;
										if(currentSelectObjectOnKhay.gameObject.tag=="BatNho"){
											currentSelectObjectOnKhay.transform.localScale = new Vector3(1.3f,1.3f,1f);
										}
										currentSelectObjectOnKhay.SetActive(true);
									}
									//check Help
									if(helpb==3 && currentSelectObject.tag=="Dia"){
										nextHelp();
									}else if(helpb==4 && currentSelectObject.tag=="Buns"){
										nextHelp();
									}else if(helpb==5 && currentSelectObject.tag=="Meat"){
										nextHelp();
									}else if(helpb==6 && currentSelectObject.tag=="Cheese"){
										nextHelp();
									}else if(helpb==7 && currentSelectObject.tag=="Lectuce"){
										nextHelp();
									}
								}
							} else {
								// Dropping any held object on the recycle bin clears the tray.
								// During the tutorial it also ends the tutorial at once, skipping
								// to step 19 and starting the day.
								GameObject recycleBin = GameObject.FindWithTag("RecycleBin");
								if (IsInRect (NGUIObjectToRect (recycleBin), UICamera.lastTouchPosition)) {
									AudioClip recyleBinRes = Resources.Load("Sound/trash",typeof(AudioClip)) as AudioClip;
									NGUITools.PlaySound(recyleBinRes);
									if(isHelp){
										NGUITools.Destroy(helpObject);
										NGUITools.Destroy(helpContainer);
										helpb=19;
										isHelp=false;
										startGame();
									}
									removeAllFoodInObjectContain();
								}else{
									foreach(GameObject person in personArray) {
										if(person){
											Debug.Log("person:"+person.tag);
											if (IsInRect (NGUIObjectToRect (person), UICamera.lastTouchPosition)) {
												// Only the tray itself can serve. A customer eats
												// only when they have a food request, the tray
												// matches it and no mistake is flagged. Otherwise
												// the tray snaps back, and a customer who is waiting
												// for food shows an error and plays the mistake
												// sound. The search stops at the first customer
												// under the touch.
												if(currentSelectObject.tag == "ObjectSelectIndex"){
													Debug.Log("person eat");
													MyCharacterController myCharacterController = person.GetComponent<MyCharacterController>();
													if(myCharacterController.foodRequest!=null && checkFoodComplete(myCharacterController) &&  !currentFoodFail){
														person.SendMessage("updateEat");
														
														removeAllFoodInObjectContain();
														if(helpb==8){
															nextHelp();
														}
													}else{
														currentSelectObject.transform.localPosition = new Vector3(0f,-280f,0);
														if(myCharacterController.foodRequest){
															GameObject errorPerson = Instantiate(Resources.Load("Prefab/ErrorFoodPerson"), Vector3.zero,Quaternion.identity)as GameObject;
															errorPerson.transform.parent = person.transform;
															errorPerson.SetActive(true);
															errorPerson.transform.localScale = Vector3.one;
															errorPerson.transform.localPosition = Vector3.zero;
															NGUITools.PlaySound(mistakeSound);
														}
													}
												}
												break;
											}
										}
									}
								}
							}
							// The tray goes back to its rest position and is released without
							// being destroyed. For a held copy, a failed drop returns the unit to
							// its source and a successful one clears lastRemoveItem; the copy is
							// then destroyed. After Destroy, Unity's == null holds from the next
							// frame, so the next drag start sees nothing held.
							if(currentSelectObject.tag == "ObjectSelectIndex"){
								objectContain.transform.localPosition = new Vector3(0f,-280f,0);
								currentSelectObject=null;
							}else{
								if(currentSelectObject && fail){
									if(khayItem){
										FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
										fItemManager.reActiveItem();
										khayItem=null;
									}
								}else{
									if(khayItem){
										FoodItemManager fItemManager = khayItem.GetComponent<FoodItemManager>();
										fItemManager.lastRemoveItem=null;
										khayItem=null;
									}
								}
								
								Destroy(currentSelectObject);
							}
						}else{
							Debug.Log("Current Select OBject null");
						}
					}
					
					return;
		};
		TouchKit.addGestureRecognizer(panGest);
	}

	/// <summary>
	/// A GameObject counts as a food item when its tag appears in GamePublic.foodItem().
	/// </summary>
	bool checkisFoodItem(GameObject foodItem){
		return GamePublic.foodItem().Contains(foodItem.tag);
	}

	/// <summary>
	/// Tray placement rules, based on the tray's direct children. A bun needs a plate. A plate or
	/// either bowl needs an empty tray. An ingredient needs a plate and a bun and must not be on
	/// the tray already, or else any large bowl, which accepts repeats. A spoon needs a small bowl.
	/// Every other tag, including a bun with no plate, gets false.
	/// </summary>
	bool checkContaintObjectAvaible(GameObject gObject){
		Debug.Log ("check: "+ gObject.tag + " cc:"+objectContain.transform.childCount);
		switch(gObject.tag) {
		case "Buns" :
			if(getChildByTag(objectContain,"Dia")){
				return true;
			}
			break;
		case "Dia" :
			if(objectContain.transform.childCount==0){
				return true;
			}else{
				return false;
			}
		case "BatLon" :
			if(objectContain.transform.childCount==0){
				return true;
			}else{
				return false;
			}
		case "BatNho" :
			if(objectContain.transform.childCount==0){
				return true;
			}else{
				return false;
			}
		}
		if(gObject.tag=="Meat" || 
		   gObject.tag=="Meat1" || 
		   gObject.tag=="Tomato" || 
		   gObject.tag=="Cucumber" || 
		   gObject.tag=="Cheese" || 
		   gObject.tag=="Lectuce"){
			if(getChildByTag(objectContain,"Dia") && getChildByTag(objectContain,"Buns") && getChildByTag(objectContain,gObject.tag)==null){
				return true;
			}else if(getChildByTag(objectContain,"BatLon")){
				return true;
			}
		}else if(gObject.tag=="Thia-Soup-Big" || gObject.tag=="Thia-Soup-Small"){
			if(getChildByTag(objectContain,"BatNho")){
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Returns true as soon as one of GamePublic.bakeryFomula()'s lists accepts the tray's
    /// ingredients.
    /// </summary>
    bool checkBakeryFomula () {
    	foreach(List<string> fomulaList in GamePublic.bakeryFomula()){
    		if(checkFomulaObject(fomulaList)){
    			return true;
    		}
    	}
    	return false;
    }

	/// <summary>
	/// Each ingredient child must match one remaining entry, and each match removes that entry from
	/// the list passed in. Children that are not ingredients are ignored, and leftover entries are
	/// allowed, so a partial build passes. For example, list [Meat, Cheese] with tray Meat, Cheese,
	/// Cheese fails on the second Cheese.
	/// </summary>
	bool checkFomulaObject(List<string> fomula){
		foreach(Transform child in objectContain.transform){
			GameObject tempObj = child.gameObject;
			if(tempObj.tag=="Meat" || 
			   tempObj.tag=="Meat1" || 
			   tempObj.tag=="Tomato" || 
			   tempObj.tag=="Cucumber" || 
			   tempObj.tag=="Cheese" || 
			   tempObj.tag=="Lectuce")
			{
				if(fomula.Contains(child.gameObject.tag)){
					fomula.Remove(child.gameObject.tag);
				}else{
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Looks only at direct children and returns the first one with the tag, or null.
	/// </summary>
	GameObject getChildByTag(GameObject parentObject, string tag){
		foreach(Transform child in  parentObject.transform){
			if(child.gameObject.tag==tag){
				return child.gameObject;
			}
		}
		return null;
	}
	/// <summary>
	/// Compares the held tray's children with the children of the request as multisets. For soup,
	/// every tray child must carry the request's tag. For buns, the tray tags gain Bakery1 and
	/// Bakery2 and lose one Buns; each request child must consume one match, and none may be left
	/// over. For example, tray [Dia, Buns, Meat] must match exactly Dia, Meat, Bakery1, Bakery2. A
	/// large bowl removes one BatLon, and every other request uses the full list.
	/// </summary>
	public bool checkFoodComplete(MyCharacterController characterController){
		if(!currentSelectObject){
			return false;
		}
		if(characterController.foodRequest==null){
			return false;
		}
		Debug.Log("Check Food Complete");
		
		if(characterController.foodRequest.tag=="BatNho-SmallSoup"){
			Debug.Log("====CHECK FOOD SMALL");
			foreach(Transform child in currentSelectObject.transform){
				if(child.gameObject.tag!=characterController.foodRequest.tag){
					return false;
				}
			}
		}else if(characterController.foodRequest.tag=="BatNho-BigSoup"){
			Debug.Log("====CHECK FOOD BIG");
			foreach(Transform child in currentSelectObject.transform){
				if(child.gameObject.tag!=characterController.foodRequest.tag){
					return false;
				}
			}
		}else if(characterController.foodRequest.tag=="Buns"){
			Debug.Log("====CHECK FOOD BIG BUNS");
			List<string> bunsList = new List<string>();
			foreach(Transform child in currentSelectObject.transform){
				bunsList.Add(child.gameObject.tag);
			}
			bunsList.Add("Bakery1");
			bunsList.Add("Bakery2");
			bunsList.Remove("Buns");
			foreach(Transform child in characterController.foodRequest.transform){
				Debug.Log("child123----:"+child.gameObject.tag);
				if(!bunsList.Contains(child.gameObject.tag)){
					//here is not contain pepare result
					return false;
				}else{
					bunsList.Remove(child.gameObject.tag);
				}
				Debug.Log("child:"+child.gameObject.tag);
			}
			if(bunsList.Count>0){
				return false;
			}
		}else if(characterController.foodRequest.tag=="BatLon"){
			List<string> saladList = new List<string>();
			foreach(Transform child in currentSelectObject.transform){
				saladList.Add(child.gameObject.tag);

			}
			saladList.Remove("BatLon");
			
			foreach(Transform child in characterController.foodRequest.transform){
				if(!saladList.Contains(child.gameObject.tag)){
					return false;
				}else{
					saladList.Remove(child.gameObject.tag);
				}
			}
			if(saladList.Count>0){
				return false;
			}
		}else{
			List<string> sandwichList = new List<string>();
			foreach(Transform child in currentSelectObject.transform){
				sandwichList.Add(child.gameObject.tag);
			}
			foreach(Transform child in characterController.foodRequest.transform){
				if(!sandwichList.Contains(child.gameObject.tag)){
					return false;
				}else{
					sandwichList.Remove(child.gameObject.tag);
				}
			}
			if(sandwichList.Count>0){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Clears the mistake flag and returns the tray to its rest position before its children are
	/// destroyed. Destroy takes effect at the end of the frame, so code later in the same frame
	/// still sees the old children.
	/// </summary>
	void removeAllFoodInObjectContain(){
		currentFoodFail =false;
		objectContain.transform.localPosition = new Vector3(0f,-280f,0);
		foreach(Transform child in objectContain.transform){
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Both OnDisable and OnDestroy go through UnsubscribeEvent, which calls
	/// TouchKit.removeAllGestureRecognizers rather than removing only the recognizer added in
	/// OnEnable.
	/// </summary>
	void OnDisable() {
		UnsubscribeEvent();
	}
	
	void OnDestroy() {
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent() {
		TouchKit.removeAllGestureRecognizers ();
	}

	/// <summary>
	/// On a tap, the first plate hit area under the touch becomes currentSelectObject itself, not a
	/// copy.
	/// </summary>
	void On_SimpleTap(Gesture gesture){
		foreach(GameObject invisibleObj in invisibleObjectSelect){
			// Selects object under first touch on screen
			if (gesture.IsInRect(NGUIObjectToRect (invisibleObj),false)) {
				switch(invisibleObj.tag){
				case "Dia" : 
					currentSelectObject = invisibleObj;
					break;
				}
				break;
			}
		}
	}

	void On_Swipe (Gesture gesture) {
		if (currentSelectObject != null) {
			// Moves the held object to the gesture's deltaPosition.
			currentSelectObject.transform.position = gesture.deltaPosition;
		}
	}
	
	void On_SwipeEnd (Gesture gesture) {
		if (currentSelectObject != null) {
		}
	}

	public bool IsInRect (Rect rect, Vector3 position) {
		return rect.Contains (position);
	}

	/// <summary>
	/// Converts a widget's world bounds into a screen rectangle using the camera for its layer, in
	/// the same screen space as UICamera.lastTouchPosition. The rectangle starts at the bottom-left
	/// corner, with width and height taken as max minus min.
	/// </summary>
	private Rect NGUIObjectToRect (GameObject go) {
		Camera cameraForLayer = NGUITools.FindCameraForLayer(go.layer);
		Bounds absoluteWidgetBounds = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
		Vector3 min = cameraForLayer.WorldToScreenPoint(absoluteWidgetBounds.min);
		Vector3 max = cameraForLayer.WorldToScreenPoint(absoluteWidgetBounds.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}

	/// <summary>
	/// Not available in the tutorial. With too few gems, it shows one PopupOverGems prefab, skipped
	/// while a PopupOverGem-tagged object already exists. Otherwise it charges the cost once,
	/// refills every active food found on the Food panel and greys the restock button.
	/// </summary>
	public void restockAllIngredients(){
		if (isHelp) {
			return;
		}
		if (GamePublic.getGems () < GamePublic.cost_for_filling_all_ingredients) {
			if (!GameObject.FindGameObjectWithTag("PopupOverGem")) {
				GameObject overGemText = Instantiate(Resources.Load("Prefab/PopupOverGems"),Vector3.zero,Quaternion.identity)as GameObject;
				GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
				overGemText.transform.parent = Panel.transform;
				overGemText.SetActive(true);
				overGemText.transform.localScale = Vector3.one;
				overGemText.transform.localPosition = Vector3.zero;
			}
		}else{
			GamePublic.addGems(-GamePublic.cost_for_filling_all_ingredients);
			List<string> foodActiveList = GamePublic.activeFoodInlevel();
			foreach(string foodName in foodActiveList){
				//Neu food item dang khong kich hoat trong level ma dang kich hoat
				GameObject foodActive = GameObject.Find ("UI Root/Camera/Panel/Food/"+foodName);
				if (foodActive) {
					FoodItemManager foodItemMM = foodActive.GetComponent<FoodItemManager> ();
					   foodItemMM.activeAllItem();
					activeButtonRestock(false);
					Debug.Log("Fill "+foodName);
				}
			}
		}
	}
	/// <summary>
	/// Charges the freeze cost once, then starts freezeCharacter for GamePublic.freeze_time on
	/// every customer that is waiting or angry. The coroutines run on this component, so they stop
	/// if it is destroyed. The charge applies even if no customer is in one of those states.
	/// </summary>
	public void freezeClientPatient(){
		if (isHelp) {
			return;
		}
		if (GamePublic.getGems () < GamePublic.cost_for_freeze_all_users) {
			if (!GameObject.FindGameObjectWithTag("PopupOverGem")) {
				GameObject overGemText = Instantiate(Resources.Load("Prefab/PopupOverGems"),Vector3.zero,Quaternion.identity)as GameObject;
				GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
				overGemText.transform.parent = Panel.transform;
				overGemText.SetActive(true);
				overGemText.transform.localScale = Vector3.one;
				overGemText.transform.localPosition = Vector3.zero;
			}
		}else{
			GamePublic.addGems(-GamePublic.cost_for_freeze_all_users);
			foreach(GameObject person in personArray) {
				if(person){
					MyCharacterController myController = person.GetComponent<MyCharacterController>();
					if(myController.currentState == MyCharacterController.CharacterState.CharacterWaiting || 
					   myController.currentState == MyCharacterController.CharacterState.CharacterWaiting1 || 
					   myController.currentState == MyCharacterController.CharacterState.CharacterAngry1 ||
					   myController.currentState == MyCharacterController.CharacterState.CharacterAngry2){
						StartCoroutine (myController.freezeCharacter(GamePublic.freeze_time));
					}
				}
			}
		}
	}
	/// <summary>
	/// Starts an automatic serve for each customer with a food request. Gems are charged once, and
	/// only if at least one serve started.
	/// </summary>
	public void fastSandwichMaker(){
		if (isHelp) {
			return;
		}
		if (GamePublic.getGems () < GamePublic.cost_for_filling_fast_sandwich_maker) {
			if (!GameObject.FindGameObjectWithTag("PopupOverGem")) {
				GameObject overGemText = Instantiate(Resources.Load("Prefab/PopupOverGems"),Vector3.zero,Quaternion.identity)as GameObject;
				GameObject Panel = GameObject.Find("UI Root/Camera/Panel");
				overGemText.transform.parent = Panel.transform;
				overGemText.SetActive(true);
				overGemText.transform.localScale = Vector3.one;
				overGemText.transform.localPosition = Vector3.zero;
			}

		}else{
			int foodRequestCount = 0;
			foreach(GameObject person in personArray) {

				if(person){
					
					MyCharacterController myController = person.GetComponent<MyCharacterController>();
					if(myController.foodRequest){
						foodRequestCount++;
						Debug.Log("foot request: "+myController.foodRequest.tag);
						StartCoroutine(foodHandleInFastMaker(myController));

					}
				}
			}
			Debug.Log ("character.foodResquest" + foodRequestCount);

			if (foodRequestCount != 0) {
				GamePublic.addGems(-GamePublic.cost_for_filling_fast_sandwich_maker);
			}

		}
	}

	//HELP
	public void openBuyConfirmsPopup(){
		// In the tutorial, the Help-tagged hint is removed. A popup opens only when the pressed
		// button matches the hint that was just shown. Because nextHelp increments after showing a
		// hint, the freeze hint (step 16) leaves helpb at 17, restock at 18 and fast maker at 19.
		if (isHelp) {
			GameObject helpObj = GameObject.FindGameObjectWithTag("Help");
			Destroy(helpObj);
			//handle Update Panel buy
			if(helpb == 17 && UIButton.current.name=="BtnFreeeze"){
				GameObject confirmtionPopup = GamePublic.showConfirmtionPopup(string.Empty, string.Empty, false);
				UIButton btnSubmit = confirmtionPopup.transform.FindChild ("btnBuy").GetComponent<UIButton> ();
				ConfirmPopupControler confirmControler = confirmtionPopup.GetComponent<ConfirmPopupControler> ();
				confirmtionPopup.transform.FindChild("ArrowUp").gameObject.SetActive(true);
				confirmControler.title.text =  "FREEZE CLIENTS PATIENCE FOR 5 SECS";
				confirmControler.price.text = "1";
				EventDelegate.Set (btnSubmit.onClick, freezeClientPatient);
				EventDelegate.Add (btnSubmit.onClick, confirmControler.closePopup);
			}else if(helpb == 18 && UIButton.current.name=="BtnRestock"){
				GameObject confirmtionPopup = GamePublic.showConfirmtionPopup(string.Empty, string.Empty, false);
				UIButton btnSubmit = confirmtionPopup.transform.FindChild ("btnBuy").GetComponent<UIButton> ();
				ConfirmPopupControler confirmControler = confirmtionPopup.GetComponent<ConfirmPopupControler> ();
				confirmtionPopup.transform.FindChild("ArrowUp").gameObject.SetActive(true);
				confirmControler.title.text =  "RESTOCK ALL YOUR FOOD INGREDIENTS INSTANTLY!!";
				confirmControler.price.text = "2";
				EventDelegate.Set (btnSubmit.onClick, restockAllIngredients);
				EventDelegate.Add (btnSubmit.onClick, confirmControler.closePopup);
			}else if(helpb == 19 && UIButton.current.name=="FastMaker"){
				GameObject confirmtionPopup = GamePublic.showConfirmtionPopup(string.Empty, string.Empty, false);
				UIButton btnSubmit = confirmtionPopup.transform.FindChild ("btnBuy").GetComponent<UIButton> ();
				ConfirmPopupControler confirmControler = confirmtionPopup.GetComponent<ConfirmPopupControler> ();
				confirmtionPopup.transform.FindChild("ArrowUp").gameObject.SetActive(true);
				confirmControler.title.text =  "SERVE ALL CUSTOMERS INSTANTLY";
				confirmControler.price.text = "3";
				EventDelegate.Set (btnSubmit.onClick, fastSandwichMaker);
				EventDelegate.Add (btnSubmit.onClick, confirmControler.closePopup);
			}
		} else {
			string analyticSubject = "Power Up buttons ";
			var analyticEvent = new Dictionary<string, object>();
			analyticEvent.Add("potions", 1);
			UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(analyticSubject, analyticEvent);
			
			// Outside the tutorial, it logs an analytics event, pauses the game and opens the
			// purchase popup. The buy button runs the chosen power-up and then closes the popup.
			GamePause();
			GameObject confirmtionPopup = GamePublic.showConfirmtionPopup(string.Empty, string.Empty, false);
			UIButton btnSubmit = confirmtionPopup.transform.FindChild ("btnBuy").GetComponent<UIButton> ();
			ConfirmPopupControler confirmControler = confirmtionPopup.GetComponent<ConfirmPopupControler> ();
			switch (UIButton.current.name) {
			case "BtnFreeeze":
				confirmControler.title.text =  "FREEZE CLIENTS PATIENCE FOR 5 SECS";
				confirmControler.price.text = "1";
				EventDelegate.Set (btnSubmit.onClick, freezeClientPatient);
				EventDelegate.Add (btnSubmit.onClick, confirmControler.closePopup);
				break;
			case "BtnRestock":
				confirmControler.title.text =  "RESTOCK ALL YOUR FOOD INGREDIENTS INSTANTLY!!";
				confirmControler.price.text = "2";
				EventDelegate.Set (btnSubmit.onClick, restockAllIngredients);
				EventDelegate.Add (btnSubmit.onClick, confirmControler.closePopup);
				break;
			case "FastMaker":
				confirmControler.title.text =  "SERVE ALL CUSTOMERS INSTANTLY";
				confirmControler.price.text = "3";
				EventDelegate.Set (btnSubmit.onClick, fastSandwichMaker);
				EventDelegate.Add (btnSubmit.onClick, confirmControler.closePopup);
				break;
			}
		}
	}

	protected void moveObjectToContainer(GameObject obj){
		// Starts a 0.3-second tween on obj and replaces its target with the tray's world position.
		TweenPosition myTween = TweenPosition.Begin(obj, 0.3f, obj.transform.position);
		myTween.to = objectContain.transform.position;
	}

	protected void addObjectToContainer(GameObject obj){
		obj.transform.parent = objectContain.transform;
	}

	protected void moveObject(GameObject start, GameObject destination){
		Vector3 startPos 	= start.transform.localPosition;
		Vector3 desPos		= destination.transform.localPosition;
		Debug.Log("start: "+startPos);
		Debug.Log("des: "+desPos);
		// Tweens start toward destination, using both local positions, over
		// GamePublic.auto_move_animation_time.
		TweenPosition moveObj = TweenPosition.Begin(start, GamePublic.auto_move_animation_time, startPos);
		moveObj.to	= desPos;
	}

	protected void moveFinished(){
	}

	/// <summary>
	/// Creates the named prefab as a sibling of the tray at the tray's local position, not as its
	/// child, so the tray checks do not count it.
	/// </summary>
	protected GameObject loadObjectToContainer(string objName){
		GameObject obj = Instantiate(Resources.Load("Prefab/"+objName), Vector3.zero,Quaternion.identity)as GameObject;
		obj.transform.parent = objectContain.transform.parent;
		obj.transform.localPosition = objectContain.transform.localPosition;
		obj.transform.localScale = Vector3.one;
		obj.SetActive (true);
		return obj;
	}

	/// <summary>
	/// Animates an automatic serve. A request whose name contains "Bakery" gets a plate (depth 31)
	/// under the food; otherwise a blank object is attached. The food is loaded as
	/// "Prefab/&lt;request name&gt;" and tweened to the customer. After the tween time plus 0.1 s,
	/// the customer eats and both objects are destroyed. A pending drink is cleared 4 s later.
	/// </summary>
	protected IEnumerator foodHandleInFastMaker(MyCharacterController personController){
		GameObject dish = new GameObject();
		if(personController.foodRequest.name.Contains("Bakery")){
			Destroy(dish);
			dish = loadObjectToContainer("Dia");
			dish.GetComponent<UIWidget>().depth=31;
		}

		GameObject food = loadObjectToContainer(personController.foodRequest.name);
		dish.transform.parent = food.transform;
		moveObject(food,personController.gameObject);
		//Move to person
		yield return new WaitForSeconds (GamePublic.auto_move_animation_time + 0.1f);
		personController.updateEat ();
		NGUITools.Destroy(dish);
		NGUITools.Destroy(food);

		if (personController.drinkRequest) {
			yield return new WaitForSeconds(4f);
			personController.removeDrinkRequest();
		}
	}

	//=====================================================================//
    //==========      Unlock New Food Item      ===============================//
    //=====================================================================//
	protected void loadUnlockNewFoodPanel(int unlock_city) {
		GamePause();
		Debug.Log("unlockFood city2");
		GameObject unlockFoodPanelObj = Instantiate(unlockNewFoodPrefab, Vector3.one, Quaternion.identity)as GameObject;
		GameObject Panel = GameObject.Find("Panel");
		unlockFoodPanelObj.transform.parent = Panel.transform;
		unlockFoodPanelObj.transform.localScale = Vector3.one;
		unlockFoodPanelObj.transform.localPosition = Vector3.zero;
		GameObject unlockTextureObject = unlockFoodPanelObj.transform.GetChild(0).gameObject;
		UITexture unlockTexture = unlockTextureObject.GetComponent<UITexture>();
		if(unlock_city == 2) {
			unlockTexture.mainTexture = Resources.Load("PauseMenu/unlockFood_city2") as Texture;
		}  else  if(unlock_city == 3) {
			unlockTexture.mainTexture = Resources.Load("PauseMenu/unlockFood_city3") as Texture;
		}  else  if(unlock_city == 4) {
			unlockTexture.mainTexture = Resources.Load("PauseMenu/unlockFood_city4") as Texture;
		}
		UIButton btnSubmit = unlockFoodPanelObj.transform.FindChild("BtnGotIt").GetComponent<UIButton> ();
		EventDelegate restartGameEd = new EventDelegate(this, "restartGame");
		restartGameEd.parameters[0].value=unlock_city;
		EventDelegate.Add (btnSubmit.onClick, restartGameEd);
		
	}
	
	/// <summary>
	/// Saves charNo under the plain key "gameplay_character_range" rather than a sceneObjectFile
	/// tag. It shows that character's face, for example "character/character2/trangthai/joyful" for
	/// 2, and binds Got It to restartGame(charNo).
	/// </summary>
	protected void loadUnlockNewCharacterPanel(int charNo) {
		GamePause();
		ES2.Save<int>(charNo, "gameplay_character_range");
		GameObject unlockCharPanelObj = Instantiate(unlockNewCharPrefab, Vector3.one, Quaternion.identity)as GameObject;
		GameObject Panel = GameObject.Find("Panel");
		Texture imageFace = Resources.Load("character/character" + charNo + "/trangthai/joyful") as Texture;

		UITexture clientFace = unlockCharPanelObj.transform.FindChild("ClientFace") .GetComponent<UITexture> ();
		clientFace.mainTexture = imageFace;
		unlockCharPanelObj.transform.parent = Panel.transform;
		unlockCharPanelObj.transform.localScale = Vector3.one;
		unlockCharPanelObj.transform.localPosition = Vector3.zero;
		UIButton btnSubmit = unlockCharPanelObj.transform.FindChild("BtnGotIt").GetComponent<UIButton> ();
		EventDelegate restartGameEd = new EventDelegate(this, "restartGame");
		restartGameEd.parameters[0].value=charNo;
		EventDelegate.Add (btnSubmit.onClick, restartGameEd);
		
	}

	/// <summary>
	/// Switches the UIButton component itself, not its isEnabled flag as Update does for fast
	/// maker. It also switches the button's Background sprite animation and tints the sprite white
	/// when active and gray when not.
	/// </summary>
	public void activeButtonRestock (bool isActive = true){
		Debug.Log ("activeButtonRestock: touched: "+isActive);
		if (isActive) {
			btnRestock.GetComponent<UIButton> ().enabled = true;
			btnRestock.transform.FindChild ("Background").GetComponent<UI2DSpriteAnimation> ().enabled = true;
			btnRestock.transform.FindChild ("Background").GetComponent<UI2DSprite> ().color = Color.white;
		} else {
			btnRestock.GetComponent<UIButton> ().enabled = false;
			btnRestock.transform.FindChild ("Background").GetComponent<UI2DSpriteAnimation> ().enabled = false;
			btnRestock.transform.FindChild ("Background").GetComponent<UI2DSprite> ().color = Color.gray;
		}
	}
}
