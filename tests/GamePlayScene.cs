// The GamePlay scene as PlayGameController and its helpers look it up, the prefabs they load, and the
// player's moves on it: drags through the TouchKit recognizer, taps on the drink dock, serving a customer.
using System.Collections.Generic;
using UnityEngine;

static class GamePlayScene
{
	public static PlayGameController Pgc;
	/// <summary>
	/// Khay is the drop target that Put aims at, and Tray is the ObjectContain holding what was
	/// placed, at the same point, so serving drags from where the food lands; Bin is the recycle
	/// bin.
	/// </summary>
	public static GameObject Panel, Khay, Tray, Bin, DrinkButton, StockButton;
	// Tools and food stocks by tag: Dia, Buns, BatLon, BatNho, Noi-Soup-Small, Noi-Soup-Big and the foods.
	public static readonly Dictionary<string, GameObject> Picks = new Dictionary<string, GameObject>();
	/// <summary>
	/// Each food gets five portions and one stock dock item, in this order, so DockItem2 is Meat
	/// and DockItem5 is Tomato.
	/// </summary>
	static readonly string[] foods = { "Buns", "Meat", "Cheese", "Lectuce", "Tomato", "Cucumber", "Meat1" };
	/// <summary>
	/// This order fixes each pick's x position and its index in invisibleObjectSelect.
	/// </summary>
	static readonly string[] picks = { "Dia", "Buns", "BatLon", "BatNho", "Noi-Soup-Small", "Noi-Soup-Big", "Meat", "Meat1", "Tomato", "Cucumber", "Cheese", "Lectuce" };

	// Loads GamePlay with this builder as the game does; the day starts one second later.
	public static PlayGameController Load()
	{
		// Drag uses the last recognizer in TouchKit's list and Tap calls On_SimpleTap directly, so
		// both are cleared here to drop what an earlier load registered.
		TouchKit.removeAllGestureRecognizers();
		EasyTouch.On_SimpleTap = null;
		Player.scenes["GamePlay"] = Build;
		Application.LoadLevel("GamePlay");
		// Returns the controller that Build last stored.
		return Pgc;
	}

	public static void Build()
	{
		Host.Obj("BackgroundMusic").AddComponent<AudioSource>();
		Panel = Host.UIRoot();
		GameObject go = Host.Obj("PlayGameController");
		PlayGameController p = Pgc = go.AddComponent<PlayGameController>();
		p.timeLabel = Host.Add<UILabel>("TimeLabel", Panel);
		p.coinLabel = Host.Add<UILabel>("CoinLabel", Panel);
		p.goalLabel = Host.Add<UILabel>("GoalLabel", Panel);
		p.backgroundTexture = Host.Add<UITexture>("BgTexture", Panel);
		p.bananTexture = Host.Add<UITexture>("Banan", Panel);
		p.panelSelect = Host.Obj("PanelSelect", Panel);
		p.helpContainer = Host.Obj("HelpContainer", Panel);
		p.khay = Khay = W("Khay", Panel, 0, -280);
		p.objectContain = Tray = Host.Obj("ObjectContain", Panel, "ObjectSelectIndex");
		Tray.AddComponent<UIWidget>();
		Tray.transform.localPosition = new Vector3(0, -280, 0);
		Bin = W("RecycleBin", Panel, 650, -280, "RecycleBin");
		GameObject food = Host.Obj("Food", Panel);
		p.invisibleObjectSelect = new GameObject[picks.Length];
		Picks.Clear();
		for (int i = 0; i < picks.Length; i++) {
			bool isFood = System.Array.IndexOf(foods, picks[i]) >= 0;
			// Picks are spaced 120 apart from x = -700, so Dia is at -700 and Lectuce (index 11)
			// at 620; only foods go under Food.
			GameObject s = Picks[picks[i]] = p.invisibleObjectSelect[i] = W(picks[i], isFood ? food : Panel, -700 + 120 * i, -150, picks[i]);
			if (!isFood) continue;
			s.AddComponent<FoodItemManager>().closeSpriteName = picks[i] + "_close";
			// Each food gets five portion children, and the tests read its stock as
			// FoodItemManager's active child count.
			for (int k = 0; k < 5; k++) Host.Obj("Portion" + k, s);
		}
		p.Plate = Picks["Dia"];

		PanelItemController drinks = p.drinkPanel = Host.Add<PanelItemController>("DrinkPanel", Panel);
		drinks.thisPanel = drinks.gameObject;
		drinks.transform.localPosition = new Vector3(0, -628, 0);
		string[] ds = { "Juice", "Milk", "Coca" };
		drinks.DockItem = new GameObject[3];
		// Drink dock items sit at x 200, 320 and 440; each is tagged with its drink and holds a
		// child with the same tag, a progress bar and an ItemManager.
		for (int i = 0; i < 3; i++) {
			GameObject d = drinks.DockItem[i] = W("DockItem" + (i + 1), drinks.gameObject, 200 + 120 * i, 0, ds[i]);
			Host.Obj(ds[i], d, ds[i]);
			Host.Add<UIProgressBar>("Progress", d, "Progress");
			d.AddComponent<ItemManager>();
		}

		StockPanelController stock = p.stockPanel = Host.Add<StockPanelController>("StockPanel", Panel);
		stock.playGameController = p;
		stock.transform.localPosition = new Vector3(0, -628, 0);
		stock.totalPriceLabel = Host.Add<UILabel>("TotalPrice", stock.gameObject);
		for (int i = 0; i < foods.Length; i++) {
			GameObject d = Host.Obj("DockItem" + (i + 1), stock.gameObject, foods[i]);
			Host.Add<UIProgressBar>("Progress Bar", d);
			StockItemManager m = d.AddComponent<StockItemManager>();
			// Every stock item costs 10, so two sellable items selected total $20.
			m.price = 10;
			m.select_item_Object = Host.Obj("Select", d);
			m.select_item_Object.SetActive(false);
			// Clicking an item makes StockItemManager toggle its hidden Select child.
			d.AddComponent<UIButton>().onClick.Add(new EventDelegate(m, "toggleSelectItem"));
		}
		GameObject big = Host.Obj("BigDockItem", stock.gameObject);
		Host.Button("Buy1", big, stock, "buySlow");
		Host.Button("Buy3", big, stock, "buyFastWithCoin");

		DrinkButton = Host.Button("DrinkButton", Panel, p, "showPanelItem");
		StockButton = Host.Button("StockButton", Panel, p, "showPanelItem");
		Host.Button("PauseButton", Panel, p, "showPauseMenu");
		// All three power buttons call the same method, which opens the confirm popup.
		p.btnFreeeze = Host.Button("BtnFreeeze", Panel, p, "openBuyConfirmsPopup");
		p.btnRestock = Host.Button("BtnRestock", Panel, p, "openBuyConfirmsPopup");
		// The restock button's Background sprite carries the light color that the tests check.
		Host.Add<UI2DSprite>("Background", p.btnRestock).gameObject.AddComponent<UI2DSpriteAnimation>();
		p.btnFastMaker = Host.Button("FastMaker", Panel, p, "openBuyConfirmsPopup");
		go.AddComponent<AddPersonController>();

		// Prefabs: customers, orders (tag = dish, children = what the tray must hold), tools, pieces, drinks.
		GameObject ch = Prefab("Prefab/Character1", null);
		ch.AddComponent<UITexture>();
		ch.AddComponent<MyCharacterController>();
		List<List<string>> f = GamePublic.bakeryFomula();
		for (int i = 0; i < f.Count; i++) {
			// Each formula gets Dia, Bakery1 and Bakery2 put in front, so a formula [Meat, Cheese]
			// gives children tagged Dia, Bakery1, Bakery2, Meat and Cheese; MakeDish skips the
			// first three again.
			f[i].InsertRange(0, new[] { "Dia", "Bakery1", "Bakery2" });
			Prefab("Prefab/Bakery" + (i + 1), "Buns", f[i].ToArray());
		}
		// Salad children carry the Salad_ prefix, which MakeDish strips to put Lectuce and Tomato.
		Prefab("Prefab/Salad", "BatLon", "Salad_Lectuce", "Salad_Tomato");
		// Soup order tags name the bowl, and MakeDish maps them to Noi-Soup-Small or Noi-Soup-Big.
		Prefab("Prefab/Batnho-smallsoup", "BatNho-SmallSoup");
		Prefab("Prefab/Batnho-bigsoup", "BatNho-BigSoup");
		Prefab("Prefab/Dia", "Dia").AddComponent<UITexture>();
		Prefab("Prefab/Batlon", "BatLon").AddComponent<UITexture>();
		Prefab("Prefab/Batnho", "BatNho");
		foreach (string t in new[] { "Thia-Soup-Small", "Thia-Soup-Big", "ErrorFood", "ErrorFoodPerson", "Coca", "Juice", "Milk" })
			Prefab("Prefab/" + t, t);
		foreach (string t in foods) {
			Prefab("Prefab/" + t, t);
			Prefab("Prefab/SubFood/" + t, t);
			Prefab("Prefab/SubFood/Salad_" + t, "Salad_" + t);
		}
		Prefab("Prefab/SubFood/Salad_Lectuce1", "Salad_Lectuce");

		// Hints (B1's button moves the tutorial on), the title, popups and the end-of-day screens.
		for (int i = 1; i <= 18; i++) {
			GameObject h = Prefab("Prefab/Help/B" + i, "Help");
			h.AddComponent<UIAnchor>();
			// Only hint B1 has a button, wired to nextHelp, and the tutorial test clicks it.
			if (i == 1) h.AddComponent<UIButton>().onClick.Add(new EventDelegate(p, "nextHelp"));
		}
		GameObject title = Host.Obj("TitlePanel", null, "TitlePanel");
		TitleLabelController tl = title.AddComponent<TitleLabelController>();
		tl.texture = Host.Obj("Texture", title);
		tl.texture2 = Host.Obj("Texture2", title);
		Host.Prefab("Prefab/TitlePanel", title);
		foreach (string t in new[] { "Startpacker", "RatePopup", "CoinPanel", "GemPanel" }) Prefab("Prefab/" + t, null);
		Host.Obj("WorldSceneController").AddComponent<WorldSceneController>();
		Host.PowerPanel();
		Host.StagePanel();
		Prefab("Prefab/PauseMenu", null).AddComponent<PauseMenuController>();
		Prefab("Prefab/PopupOverGems", "PopupOverGem");
		// Its first child, Label, gets the UILabel that the training test reads.
		Prefab("Prefab/DoneTraining", null, "Label").transform.GetChild(0).gameObject.AddComponent<UILabel>();
		Host.ConfirmPopup();
		GameObject over = Host.Obj("GameOver");
		GameOverController oc = over.AddComponent<GameOverController>();
		oc.moneyEarner = Host.Add<UILabel>("MoneyEarner", over);
		oc.expenses = Host.Add<UILabel>("Expenses", over);
		oc.profit = Host.Add<UILabel>("Profit", over);
		oc.bestProfit = Host.Add<UILabel>("BestProfit", over);
		oc.totalMoney = Host.Add<UILabel>("TotalMoney", over);
		oc.LabelMessage = Host.Add<UITexture>("LabelMessage", over);
		// gameOverPrefab is the registered GameOver whose labels the end-of-day tests read.
		p.gameOverPrefab = Host.Prefab("Prefab/GameOver", over);
		p.gamewrongPrefab = Prefab("Prefab/GameWrong", null);
		GameObject unlock = Host.Obj("UnlockFood");
		Host.Add<UITexture>("Techno", unlock);
		Host.Add<UIButton>("BtnGotIt", unlock);
		p.unlockNewFoodPrefab = Host.Prefab("Prefab/UnlockFood", unlock);
	}

	// An object with a 100 x 100 widget at (x, y) under parent, for the scripts' hit tests.
	static GameObject W(string name, GameObject parent, float x, float y, string tag = null)
	{
		GameObject go = Host.Obj(name, parent, tag);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.AddComponent<UITexture>();
		return go;
	}

	static GameObject Prefab(string path, string tag, params string[] childTags)
	{
		// The object is named after the last part of the path, so Prefab/SubFood/Salad_Meat
		// becomes Salad_Meat, and each child is tagged with its own name.
		GameObject go = Host.Obj(path.Substring(path.LastIndexOf('/') + 1), null, tag);
		foreach (string c in childTags) Host.Obj(c, go, c);
		return Host.Prefab(path, go);
	}

	/// <summary>
	/// Throws for a tag outside picks, as a dictionary lookup does.
	/// </summary>
	public static FoodItemManager Food(string tag) { return Picks[tag].GetComponent<FoodItemManager>(); }
	/// <summary>
	/// Gives null when no dock item has that drink's tag.
	/// </summary>
	public static GameObject Dock(string drink) { return System.Array.Find(Pgc.drinkPanel.DockItem, d => d.tag == drink); }

	public static List<MyCharacterController> Customers()
	{
		List<MyCharacterController> list = new List<MyCharacterController>();
		// Entries that test false are skipped, so served or departed customers drop out.
		foreach (GameObject p in Pgc.personArray) if (p) list.Add(p.GetComponent<MyCharacterController>());
		return list;
	}

	// Runs until a customer has ordered (that dish, when given).
	public static MyCharacterController Ordered(string dish = null, float seconds = 120)
	{
		// Checks before each 0.1 s step, so a customer who has already ordered is returned at
		// once; after about 120 s with no match it gives null.
		for (float t = 0; t <= seconds; t += 0.1f, Player.Run(0.1f))
			foreach (MyCharacterController c in Customers())
				if (c.foodRequest && (dish == null || c.foodRequest.name == dish)) return c;
		return null;
	}

	// The centre of an object's widgets: where a finger presses it.
	public static Vector3 At(GameObject go) { return NGUIMath.CalculateAbsoluteWidgetBounds(go.transform).center; }

	// Press at from, a frame, move to to, release there, a frame.
	public static void Drag(Vector3 from, Vector3 to)
	{
		// The last recognizer in TouchKit's list is taken as the pan recognizer that the scene
		// registered.
		TKPanRecognizer pan = TouchKit.gestureRecognizers[TouchKit.gestureRecognizers.Count - 1];
		// The handlers read the finger from UICamera.lastTouchPosition, so it is set before each
		// event.
		UICamera.lastTouchPosition = from;
		pan.gestureRecognizedEvent(pan);
		Player.Frame();
		UICamera.lastTouchPosition = to;
		// At the target the recognizer fires once more and then completes, and that completion is
		// the release.
		pan.gestureRecognizedEvent(pan);
		pan.gestureCompleteEvent(pan);
		Player.Frame();
	}
	public static void Drag(GameObject from, GameObject to) { Drag(At(from), At(to)); }

	// Drags a tool or a food (by tag) onto the tray.
	public static void Put(string tag) { Drag(Picks[tag], Khay); }
	/// <summary>
	/// Needs a tap handler set after Load cleared it.
	/// </summary>
	public static void Tap(GameObject go) { EasyTouch.On_SimpleTap(new Gesture { position = At(go) }); }
	/// <summary>
	/// 0.4 s lets the dock open or close before it is used.
	/// </summary>
	public static void ToggleDrinks() { Host.Click(DrinkButton); Player.Run(0.4f); }

	// Builds the customer's dish on the tray: plate, buns and fillings; a salad in the big bowl; a soup in the small one.
	public static void MakeDish(MyCharacterController c)
	{
		GameObject f = c.foodRequest;
		if (f.tag == "Buns") {
			Put("Dia");
			Put("Buns");
			// For a burger, every child except the plate and the Bakery pieces is a filling to
			// put.
			foreach (Transform t in f.transform) if (t.tag != "Dia" && !t.tag.StartsWith("Bakery")) Put(t.tag);
		} else if (f.tag == "BatLon") {
			Put("BatLon");
			// Substring(6) strips Salad_, so Salad_Tomato becomes Tomato.
			foreach (Transform t in f.transform) Put(t.tag.Substring(6));
		} else {
			Put("BatNho");
			// Any other order is a soup: the small bowl first, then the pot that matches its size.
			Put(f.tag == "BatNho-SmallSoup" ? "Noi-Soup-Small" : "Noi-Soup-Big");
		}
	}

	public static void ServeDish(MyCharacterController c) { Drag(Tray, c.gameObject); }

	// Opens the dock, pours the customer's drink (2 s), drags it to the customer, closes the dock.
	public static void GiveDrink(MyCharacterController c)
	{
		GameObject d = Dock(c.drinkRequest.tag);
		ToggleDrinks();
		Tap(d);
		// 2.1 s covers the 2 s pour.
		Player.Run(2.1f);
		Drag(d, c.gameObject);
		ToggleDrinks();
	}

	public static void Serve(MyCharacterController c)
	{
		MakeDish(c);
		ServeDish(c);
		// The drink is given only if the customer is still there after the dish and asked for one.
		if (c && c.drinkRequest) GiveDrink(c);
	}
}
