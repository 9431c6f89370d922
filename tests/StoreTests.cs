/*
 * Covers the in-app store and several scene scripts: shop buttons start market purchases, and the
 * purchase event credits coins, gems and the no-ads flag. The shop panels pause and resume play.
 * The last tests drive timed or input-driven scripts with Player.Run, simulated touch and joystick
 * input, and registered scene loaders.
 */
using System;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// The store scene: init's Start creates the one event handler and initializes the store.
	static GameObject StoreScene()
	{
		Host.Fresh();
		Host.Add<init>("Store");
		GameObject dialog = Host.Obj("CoinPanel");
		Player.Frame();
		return dialog;
	}

	[Fact]
	public void StoreButtonsStartUnpaidPurchasesAndAReportedOneCreditsOnce()
	{
		GameObject dialog = StoreScene();
		DiaLogController dc = dialog.AddComponent<DiaLogController>();
		List<string> started = new List<string>();
		// Purchases are only started here, so the recorded ids show each button's item while no
		// balance moves. The handler is removed in finally so it cannot leak into other tests.
		Action<PurchasableVirtualItem> rec = p => started.Add(p.ItemId);
		StoreEvents.OnMarketPurchaseStarted += rec;
		try {
			foreach (string n in new[] { "coins500", "coins2000", "coins4000", "coins10000", "pack1", "pack2", "gems5", "gems20", "gems40", "gems100" })
				Host.Click(Host.Button(n, dialog, dc, "buyCoins"));
			Host.Click(Host.Button("Buy", dialog, dialog.AddComponent<StartedPackController>(), "BuyStarted"));
		} finally {
			StoreEvents.OnMarketPurchaseStarted -= rec;
		}
		// Button names map to store ids: coins500 starts 500_coins, and the starter pack button
		// starts sbpack.
		Assert.Equal(new[] { "500_coins", "2000_coins", "4000_coins", "10000_coins", "pack1", "pack2", "5_gems", "20_gems", "40_gems", "100_gems", "sbpack" }, started);
		Assert.Equal(0, GamePublic.getCoins() + GamePublic.getGems());
		Assert.False(GamePublic.isRemoveAds);
		// Reporting PACK1 as bought credits 25000 coins and 250 gems.
		StoreEvents.OnItemPurchased(Mysoomla.PACK1, "");
		Assert.Equal(25000, GamePublic.getCoins());
		Assert.Equal(250, GamePublic.getGems());
	}

	[Theory]
	[InlineData("sbpack", 500, 10)]
	[InlineData("no_ads", 0, 0)]
	public void StarterPackAndNoAdsRemoveAdsAndHideTheButton(string id, long coins, long gems)
	{
		StoreScene();
		// The starter pack pays 500 coins and 10 gems, removing ads pays nothing, and both turn
		// ads off.
		StoreEvents.OnItemPurchased(id == "sbpack" ? Mysoomla.SB_PACK : Mysoomla.REMOVE_ADS, "");
		Assert.Equal(coins, GamePublic.getCoins());
		Assert.Equal(gems, GamePublic.getGems());
		// The in-memory flag is cleared so the check after loading Menu shows that RemoteAds reads
		// the saved state back and hides the removeAds button.
		GamePublic.isRemoveAds = false;
		GameObject removeAds = null;
		// Player.scenes maps a scene name to the code that builds that scene when
		// Application.LoadLevel runs.
		Player.scenes["Menu"] = () => { removeAds = Host.Obj("removeAds"); Host.Add<RemoteAds>("Ads"); };
		Application.LoadLevel("Menu");
		Player.Frame();
		Assert.True(GamePublic.isRemoveAds);
		Assert.False(removeAds.activeSelf);
	}

	[Fact]
	public void ShopCoinAndGemPanelsOpenShowBalancesAndClose()
	{
		Host.Fresh();
		GamePublic.addCoins(1200);
		GamePublic.addGems(7);
		// The game starts out running so that the pause caused by opening a panel can be seen.
		GamePublic.currentState = GamePublic.GameState.GameRunning;
		GameObject panel = Host.UIRoot();
		GameObject coin = Host.Obj("CoinPanel");
		BuyContainerManager bc = coin.AddComponent<BuyContainerManager>();
		bc.coinsLabel = Host.Add<UILabel>("Coins", coin);
		bc.gemsLabel = Host.Add<UILabel>("Gems", coin);
		Host.Button("Close", coin, coin.AddComponent<DiaLogController>(), "closeDialog");
		Host.Prefab("Prefab/CoinPanel", coin);
		Host.Prefab("Prefab/GemPanel", Host.Obj("GemPanel"));
		Host.Prefab("Prefab/PowerPanel", Host.Obj("PowerPanel"));
		GameObject over = Host.Obj("PopupOverGems", panel);
		// PopupOverGems' button removes the popup and opens the gem panel, and the coin and shop
		// buttons open the coin and power panels.
		Host.Click(Host.Button("Buy", over, over.AddComponent<PopupOverGems>(), "showGems"));
		Host.Click(Host.Button("CoinButton", panel, panel.AddComponent<CoinPanelManager>(), "showCoin"));
		Host.Click(Host.Button("Shop", panel, panel.AddComponent<ShopButtonManager>(), "openShopPanel"));
		Player.Frame();
		string p = "UI Root/Camera/Panel/";
		Assert.Null(GameObject.Find(p + "PopupOverGems"));
		Assert.NotNull(GameObject.Find(p + "GemPanel(Clone)"));
		Assert.NotNull(GameObject.Find(p + "PowerPanel(Clone)"));
		// The coin panel shows both balances as plain numbers, and play stays paused while it is
		// open.
		Assert.Equal("1200", GameObject.Find(p + "CoinPanel(Clone)/Coins").GetComponent<UILabel>().text);
		Assert.Equal("7", GameObject.Find(p + "CoinPanel(Clone)/Gems").GetComponent<UILabel>().text);
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		// Closing resumes play and destroys the panel after a frame.
		Host.Click(p + "CoinPanel(Clone)/Close");
		Player.Frame();
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Assert.Null(GameObject.Find(p + "CoinPanel(Clone)"));
	}

	[Fact]
	public void TitleBannerDropsSwapsGrowsAndGoes()
	{
		Host.Fresh();
		TitleLabelController t = Host.Add<TitleLabelController>("Title");
		t.texture = Host.Obj("Ready", t.gameObject);
		t.texture2 = Host.Obj("Go", t.gameObject);
		t.texture2.SetActive(false);
		Player.Frame();
		// At 1.4 s the banner is still between 200 and 340. By 2 s it rests at 0 with Ready
		// swapped for Go, and a second later it is destroyed, which Unity's == reports as equal to
		// null.
		Player.Run(1.4f);
		Assert.InRange(t.transform.localPosition.y, 200, 340);
		Player.Run(0.6f);
		Assert.Equal(0, t.transform.localPosition.y);
		Assert.False(t.texture.activeSelf);
		Assert.True(t.texture2.activeSelf);
		Player.Run(1);
		Assert.True(t == null);
	}

	[Fact]
	public void TouchSamplesReplaceMonsterFlyBulletSteerAndLoadStartMenu()
	{
		Host.Fresh();
		Host.Add<Camera>("Main Camera");
		GameObject enemy = Host.Obj("Monster", null, "Monster");
		enemy.AddComponent<Monster>().enemy = enemy;
		Host.Prefab("Monster", enemy);
		EasyTouch.On_TouchStart = null; // a prefab asset hears no events
		UnityEngine.Object.Instantiate(enemy);
		// Each touch on a monster destroys it and leaves exactly one new monster, checked twice in
		// a row.
		for (int i = 0; i < 2; i++) {
			GameObject m = GameObject.FindWithTag("Monster");
			EasyTouch.On_TouchStart(new Gesture { pickObject = m });
			Player.Frame();
			Assert.True(m == null);
			Assert.Single(GameObject.FindGameObjectsWithTag("Monster"));
		}

		Bullet b = Host.Add<Bullet>("Bullet");
		// The bullet moves along z, reaching about 1.5 by 1.9 s, and is gone by 2.1 s.
		Player.Run(1.9f);
		Assert.InRange(b.transform.position.z, 1.4f, 1.6f);
		Player.Run(0.2f);
		Assert.True(b == null);

		ManualControl mc = Host.Add<ManualControl>("RunningMan");
		mc.Joystick = Host.Add<EasyJoystick>("Joystick");
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -0.5f;
		// On the default platform the joystick stays visible. On a Windows player it hides and
		// copies the keyboard axes.
		Player.Frame();
		Assert.True(mc.Joystick.visible);
		Application.platform = RuntimePlatform.WindowsPlayer;
		Player.Frame();
		Assert.False(mc.Joystick.visible);
		Assert.Equal((1f, -0.5f), (mc.Joystick.joystickAxis.x, mc.Joystick.joystickAxis.y));

		int loads = 0;
		// Both the Exit button release and the Main menu GUI button load StartMenu, which the
		// registered loader counts.
		Player.scenes["StartMenu"] = () => loads++;
		Host.Add<ExitButton>("Exit");
		EasyButton.On_ButtonUp("Exit");
		Assert.Equal(1, loads);
		Host.Add<GuiLayer>("Gui");
		Player.ClickGUI("Main menu");
		Player.Frame();
		Assert.Equal(2, loads);
	}
}
