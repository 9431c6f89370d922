/*
 * Tests drive the world map through a host and player harness: World builds a UI Root/Camera/Panel
 * hierarchy with a WorldSceneController and four priced cities, and each test then seeds saved
 * values, advances frames and clicks buttons wired by method name. They check city sprites, the
 * coin-and-gem unlock dialog, city 1's day list, reward popups with their pause handling, and
 * interstitial showing. State lives in saved keys and in statics on GamePublic, Singleton,
 * EtceteraAndroidManager and AdsviewVideo, so each test begins with Host.Fresh and sets any static
 * it reads.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class WorldMapTests
{
	// The world map: UI Root/Camera/Panel with the controller, its music, and cities 1 to 4 (500 coins, 5 gems).
	static WorldSceneController World()
	{
		GameObject panel = Host.UIRoot();
		WorldSceneController ws = Host.Add<WorldSceneController>("WorldSceneController");
		ws.sound = Host.Obj("Music");
		ws.sound.AddComponent<AudioSource>();
		// The UITexture sits on the same Music object as the AudioSource, whose isPlaying the
		// reward test checks before and after the video buttons.
		ws.sound.AddComponent<BackgroundMusicManager>().texture = ws.sound.AddComponent<UITexture>();
		for (int i = 1; i <= 4; i++) {
			// Each city is a button calling startPlay, and cityID holds "1" to "4" as strings, the
			// same form GamePublic.isActiveCity and updateCityActive take.
			GameObject city = Host.Button("City" + i, panel, ws, "startPlay");
			city.tag = "CityItem";
			CityItemManager m = city.AddComponent<CityItemManager>();
			m.cityID = "" + i;
			m.coinBuy = 500;
			m.gemBuy = 5;
			// CitySprite reads the sprite shown on this Background child to tell play, sale and
			// locked cities apart.
			GameObject bg = Host.Obj("Background", city);
			bg.AddComponent<UI2DSprite>();
			bg.AddComponent<UI2DSpriteAnimation>();
		}
		return ws;
	}

	static string CitySprite(int i)
	{
		Sprite s = GameObject.Find("UI Root/Camera/Panel/City" + i + "/Background").GetComponent<UI2DSprite>().sprite2D;
		// A city with no sprite yields null, as city 4 does while city 3 is the next one for sale.
		return s == null ? null : s.name;
	}

	/// <summary>
	/// With no path this returns the panel itself, and clones spawned from prefabs are looked up as
	/// its children.
	/// </summary>
	static GameObject Find(string path = null) { return GameObject.Find("UI Root/Camera/Panel" + (path == null ? "" : "/" + path)); }

	[Fact]
	public void WorldMapSeedsDecorMarksCitiesOpensComingSoonAndGoesToMenu()
	{
		Host.Fresh();
		// A value saved in advance must survive seeding, while missing keys such as
		// imageSmallTable3 get the defaults asserted below.
		Host.Save("imagePlate1", "mine");
		GamePublic.updateCityActive("2");
		WorldSceneController ws = World();
		GameObject panel = Find();
		Host.Prefab("Prefab/ComingSoon", Host.Obj("ComingSoon"));
		Player.Frame();
		Assert.Equal("mine", Host.Load<string>("imagePlate1"));
		Assert.Equal("st3", Host.Load<string>("imageSmallTable3"));
		Assert.Equal("lvl7_tb10", Host.Load<string>("lvl7_imageTable10"));
		// City 1 and the activated city 2 show play, city 3 is offered for sale, and city 4 has no
		// sprite yet.
		Assert.Equal(new[] { "button-play", "button-play", "sale", null }, new[] { CitySprite(1), CitySprite(2), CitySprite(3), CitySprite(4) });
		Host.Click(Host.Button("Soon", panel, ws, "openWaitting123"));
		Assert.NotNull(Find("ComingSoon(Clone)"));
		Host.Click(Host.Button("Menu", panel, ws, "gotoMenu"));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingCityPaysAndOpensItOrAlertsAndOffersGems()
	{
		Host.Fresh();
		// Clearing the static handler keeps one left by an earlier test from answering this test's
		// alert.
		EtceteraAndroidManager.alertButtonClickedEvent = null;
		World();
		// Inactive, as a prefab asset gets no OnEnable; startPlay activates the copy.
		GameObject u = Host.Obj("UnlockLevel");
		u.SetActive(false);
		UnlockLevelController c = u.AddComponent<UnlockLevelController>();
		c.coinLabel = Host.Add<UILabel>("Coin", u);
		c.gemLabel = Host.Add<UILabel>("Gem", u);
		c.levelLabel = Host.Add<UILabel>("Level", u);
		Host.Button("UnlockButton", u, c, "unlockThisLevel").AddComponent<UITexture>();
		Host.Button("Close", u, c, "closeDialog");
		Host.Prefab("Prefab/UnlockLevel", u);
		Host.Prefab("Prefab/GemPanel", Host.Obj("GemPanel"));
		// 600 coins cover the 500 price, but 4 gems are one short of 5, so the first unlock
		// attempt raises an alert instead of paying.
		Host.Save<long>("totalMoney", 600);
		Host.Save<long>("totalGem", 4);
		Player.Frame();

		Host.Click("UI Root/Camera/Panel/City3");
		Assert.Equal("Level 3 500 5", Find("UnlockLevel(Clone)/Level").GetComponent<UILabel>().text + " " + Find("UnlockLevel(Clone)/Coin").GetComponent<UILabel>().text + " " + Find("UnlockLevel(Clone)/Gem").GetComponent<UILabel>().text);
		Host.Click("UI Root/Camera/Panel/UnlockLevel(Clone)/UnlockButton");
		Assert.Equal("Unlock Level", EtceteraAndroid.lastAlertTitle);
		Player.Frame();                                     // the alert is answered on a later frame
		// Calling the handler with "OK" plays the user accepting the alert, which opens the gem
		// panel and leaves city 3 locked.
		EtceteraAndroidManager.alertButtonClickedEvent("OK");
		Assert.NotNull(Find("GemPanel(Clone)"));
		Host.Click(Find("UnlockLevel(Clone)/Close"));
		Player.Frame();
		Assert.Null(Find("UnlockLevel(Clone)"));
		Assert.False(GamePublic.isActiveCity("3"));

		// Now both prices are met: 600 - 500 leaves 100 coins and 5 - 5 leaves 0 gems.
		Host.Save<long>("totalGem", 5);
		Host.Click("UI Root/Camera/Panel/City3");
		Player.Frame();
		Assert.Equal("BUTTON-UNLOCK-1", Find("UnlockLevel(Clone)/UnlockButton").GetComponent<UITexture>().mainTexture.name);
		Host.Click("UI Root/Camera/Panel/UnlockLevel(Clone)/UnlockButton");
		Assert.Equal(100, GamePublic.getCoins());
		Assert.Equal(0, GamePublic.getGems());
		Assert.True(GamePublic.isActiveCity("3"));
		// Once city 3 is open, the sale sprite moves on to city 4.
		Assert.Equal("button-play sale", CitySprite(3) + " " + CitySprite(4));
		Player.Frame();
		Assert.Null(Find("UnlockLevel(Clone)"));
	}

	// Opens city 1's day list from the world map.
	static GameObject OpenDays()
	{
		World();
		// The StagePanel prefab has to be registered before the click, since clicking City1 spawns
		// it.
		Host.StagePanel();
		Host.Click("UI Root/Camera/Panel/City1");
		Player.Frame();
		return Find("StagePanel(Clone)");
	}

	[Fact]
	public void DayListShowsStarsLocksWashAndTotalThenLoadsDaysAndCloses()
	{
		Host.Fresh();
		Host.Save("lastDayUnlock11", true);
		Host.Save("lastDayUnlock15", true);
		// Stars of 2 and 3 sum to the 5 in "5/30", out of 3 stars for each of the 10 days.
		Host.Save("totalStar10", 2);
		Host.Save("totalStar11", 3);
		GameObject sp = OpenDays();
		Transform grid = sp.transform.Find("Grid");
		Assert.Equal(10, grid.childCount);
		Assert.Equal("DAY 1 Wash ", grid.Find("0/Label").GetComponent<UILabel>().text + " " + grid.Find("5/Label").GetComponent<UILabel>().text);
		// GetComponentsInChildren lists the day's own texture first, which has none; after it come
		// two filled stars and one empty star.
		Assert.Equal(new[] { null, "star", "star", "star-none" }, System.Array.ConvertAll(grid.Find("0").GetComponentsInChildren<UITexture>(), t => t.mainTexture?.name));
		Assert.Equal(0, grid.Find("2").childCount);
		Assert.Equal("stage-Lock", grid.Find("2").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("5/30", sp.transform.Find("Total").GetComponent<UILabel>().text);
		Assert.True(sp.transform.Find("Instruction").gameObject.activeSelf);
		sp.SetActive(false);                                // a hidden list fades back in and stays
		sp.GetComponent<StagePanelController>().toggleDialog();
		// 0.6 seconds of play lets the fade run to its end before the panel is checked.
		Player.Run(0.6f);
		Assert.Same(sp, Find("StagePanel(Clone)"));
		Host.Click(sp.transform.Find("Close").gameObject);
		Player.Run(0.6f);
		Assert.Null(Find("StagePanel(Clone)"));

		Host.Click("UI Root/Camera/Panel/City1");
		Player.Frame();
		sp = Find("StagePanel(Clone)");
		// The instruction shows only on the first opening; this second opening hides it.
		Assert.False(sp.transform.Find("Instruction").gameObject.activeSelf);
		Host.Click(sp.transform.Find("Grid/5").gameObject);
		Assert.Equal("Washing", Application.loadedLevelName);

		OpenDays();
		Host.Click("UI Root/Camera/Panel/StagePanel(Clone)/Grid/1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// Clicking grid child 1 sets current_level to 1 before GamePlay loads.
		Assert.Equal(1, GamePublic.current_level);
	}

	[Fact]
	public void RewardVideosPayCoinsOrGemAndPopupsPauseAndResume()
	{
		Host.Fresh();
		WorldSceneController ws = World();
		GameObject panel = Find();
		AdsviewVideo v;
		// Only a running game is paused, and closing resumes only that: the map stays as it was.
		foreach (GamePublic.GameState s in new[] { GamePublic.GameState.GameRunning, GamePublic.GameState.LobbyScene }) {
			// shown is the state expected while a popup is open: a running game becomes paused,
			// and the lobby stays as it is.
			GamePublic.GameState shown = s == GamePublic.GameState.GameRunning ? GamePublic.GameState.GamePause : s;
			GamePublic.currentState = s;
			PopUpCoinGemFree f = Host.Add<PopUpCoinGemFree>("Free", panel);
			Player.Frame();
			Assert.Equal(shown, GamePublic.currentState);
			Host.Click(Host.Button("Closed", f.gameObject, f, "Closed"));
			Assert.Equal(s, GamePublic.currentState);
			v = Host.Add<AdsviewVideo>("PopupVideo", panel);
			Player.Frame();
			Assert.Equal(shown, GamePublic.currentState);
			Host.Click(Host.Button("No", v.gameObject, v, "NoConfimPopup"));
			Player.Frame();
			Assert.Null(Find("PopupVideo"));
			Assert.Null(Find("Free"));
			Assert.Equal(s, GamePublic.currentState);
		}
		// Closing and declining the popups paid nothing.
		Assert.Equal(0, GamePublic.getCoins() + GamePublic.getGems());

		foreach (bool coin in new[] { true, false }) {
			// The static isCoin picks the reward, and the asserts below show true giving 100 coins
			// and false giving 1 gem.
			AdsviewVideo.isCoin = coin;
			v = Host.Add<AdsviewVideo>("PopupVideo", panel);
			Host.Click(Host.Button("Yes", v.gameObject, v, "YesConfimPopup"));
		}
		Assert.Equal(100, GamePublic.getCoins());
		Assert.Equal(1, GamePublic.getGems());

		Assert.True(ws.sound.GetComponent<AudioSource>().isPlaying);
		Host.Click(Host.Button("Video", panel, ws, "viewVideo"));
		Host.Click(Host.Button("Video1", panel, ws, "viewVideo1"));
		// Together the two video buttons add another 100 coins and 1 gem, and they stop the map
		// music.
		Assert.Equal(200, GamePublic.getCoins());
		Assert.Equal(2, GamePublic.getGems());
		Assert.False(ws.sound.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void InterstitialRequestedAtStartShownOnlyWhenLoadedAndNotAfterAdsRemoved()
	{
		Host.Fresh();
		// Clearing it first means the ad read after the frame is the one iniheyzap requested at
		// start.
		Singleton.Instance().interstitial = null;
		Host.Add<iniheyzap>("Ads");
		Player.Frame();
		InterstitialAd ad = Singleton.Instance().interstitial;
		Assert.True(ad.IsLoaded());

		GamePublic.isRemoveAds = true;
		// With ads removed, twenty calls leave the loaded ad unshown.
		for (int i = 0; i < 20; i++) GamePublic.showRandomFullScreenAds();
		Assert.True(ad.IsLoaded());

		// An ad that never loaded is neither shown nor replaced, so the same instance stays in the
		// singleton.
		InterstitialAd unloaded = new InterstitialAd("x");
		Singleton.Instance().interstitial = unloaded;
		GamePublic.isRemoveAds = false;
		for (int i = 0; i < 20; i++) GamePublic.showRandomFullScreenAds();
		Assert.Same(unloaded, Singleton.Instance().interstitial);

		Singleton.Instance().interstitial = ad;
		// With ads on and a loaded ad, the run ends with that ad no longer loaded and a loaded one
		// in its place.
		for (int i = 0; i < 20; i++) GamePublic.showRandomFullScreenAds();
		Assert.False(ad.IsLoaded());
		Assert.True(Singleton.Instance().interstitial.IsLoaded());
	}
}
