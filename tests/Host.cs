// The host's part shared by the tests: a fresh game, scene objects, buttons, prefabs and clicks.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	// Every test starts here: an empty engine, a fresh save folder, a fixed seed and the game's statics at their start.
	public static void Fresh(int city = 1, int level = 0)
	{
		Player.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		UnityEngine.Random.InitState(11);
		GamePublic.currentState = GamePublic.GameState.LobbyScene;
		GamePublic.current_city = city;
		GamePublic.current_level = level;
		GamePublic.isRemoveAds = false;
		PlayGameController.isHelp = false;
		Singleton.Instance().RequestInterstitial();
	}

	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Obj(name, parent, tag).AddComponent<T>();
	}

	// "UI Root/Camera/Panel", with the camera the NGUI scripts look for; returns Panel.
	public static GameObject UIRoot()
	{
		GameObject camera = Obj("Camera", Obj("UI Root"));
		camera.AddComponent<Camera>();
		return Obj("Panel", camera);
	}

	// A button whose onClick runs target.method, as the inspector wires it.
	public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method, params object[] args)
	{
		GameObject go = Obj(name, parent);
		EventDelegate d = new EventDelegate(target, method);
		for (int i = 0; i < args.Length; i++) d.parameters[i].value = args[i];
		go.AddComponent<UIButton>().onClick.Add(d);
		return go;
	}

	public static void Click(GameObject go) { go.SendMessage("OnClick"); }
	public static void Click(string path) { Click(GameObject.Find(path)); }

	// A prefab template the scripts load from Resources.
	public static GameObject Prefab(string path, GameObject template)
	{
		Player.AddResource(path, template);
		return template;
	}

	// Prefab/ConfirmPopup as GamePublic.showConfirmtionPopup opens it: btnBuy runs BuyItemUpgrade unless a caller
	// repoints it; ArrowUp is hidden.
	public static void ConfirmPopup()
	{
		GameObject cp = Obj("ConfirmPopup");
		ConfirmPopupControler cc = cp.AddComponent<ConfirmPopupControler>();
		cc.title = Add<UILabel>("Title", cp);
		cc.price = Add<UILabel>("Price", cp);
		cc.iconCoin = Obj("IconCoin", cp);
		cc.iconGem = Obj("IconGem", cp);
		Button("btnBuy", cp, cc, "BuyItemUpgrade");
		Obj("ArrowUp", cp).SetActive(false);
		Prefab("Prefab/ConfirmPopup", cp);
	}

	// Prefab/PowerPanel with its grid's header and item prefabs; Play runs onClickPlayButton.
	public static void PowerPanel()
	{
		GameObject t = Obj("PowerPanel");
		PowerManager pm = t.AddComponent<PowerManager>();
		pm.gridItem = Add<UIGrid>("Grid", t);
		pm.btnPurchase = Button("Buy", t, pm, "onPurchaseItemSelect").AddComponent<UITexture>();
		pm.shopItem = Add<UITexture>("Icon", t).gameObject;
		pm.playButton = Button("Play", t, pm, "onClickPlayButton");
		foreach (string l in new[] { "titleLabel", "desLabel", "priceLabel" }) Add<UILabel>(l, t);
		Prefab("Prefab/PowerPanel", t);
		for (int i = 1; i <= 4; i++) Prefab("Prefab/ShopItem/ShopItem" + i, Obj("Header"));
		GameObject item = Obj("ShopItem", null, "PowerPanelItem");
		ShopItemManager sm = item.AddComponent<ShopItemManager>();
		sm.tg_select = Obj("Select", item);
		sm.enableTexture = Resources.Load<Texture>("on");
		sm.disableTexture = Resources.Load<Texture>("off");
		Add<UITexture>("Texture", item);
		item.AddComponent<UIButton>().onClick.Add(new EventDelegate(sm, "toggleSelect"));
		Prefab("Prefab/ShopItem/ShopItem", item);
	}

	// Prefab/StagePanel, a city's day list, and its Prefab/StageCell.
	public static void StagePanel()
	{
		GameObject sp = Obj("StagePanel");
		StagePanelController c = sp.AddComponent<StagePanelController>();
		c.stageGrid = Add<UIGrid>("Grid", sp).gameObject;
		c.totalStarLabel = Add<UILabel>("Total", sp);
		c.shopItem = Add<UITexture>("ShopItem", sp);
		c.scrollbar = Add<UIScrollBar>("Scroll", sp).gameObject;
		Obj("Instruction", sp);
		Button("Close", sp, c, "toggleDialog");
		Prefab("Prefab/StagePanel", sp);
		GameObject cell = Obj("Cell");
		cell.AddComponent<UIButton>();
		cell.AddComponent<UITexture>();
		Add<UILabel>("Label", cell);
		for (int i = 0; i < 3; i++) Add<UITexture>("Texture", cell);
		Prefab("Prefab/StageCell", cell);
	}

	public static string Key(string tag) { return GamePublic.sceneObjectFile + "?tag=" + tag; }
	public static void Save<T>(string tag, T value) { ES2.Save(value, Key(tag)); }
	public static T Load<T>(string tag) { return ES2.Load<T>(Key(tag)); }
	public static bool Saved(string tag) { return ES2.Exists(Key(tag)); }
}
