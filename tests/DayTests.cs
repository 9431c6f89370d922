/*
 * Checks a day's economy and its end: restocking food for coins or a gem, power buttons that take
 * gems through a confirm popup, the end-of-day screen with its tallies and saved records, and the
 * end-of-day and pause-menu buttons. The helpers wrap repeated sequences: Misplace uses up a
 * portion, Power buys a power, EndDay forces a day's end with chosen tallies, and Pause clicks one
 * menu entry twice. Saved values are seeded and read through Host.Save and Host.Load.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class DayTests
{
	static GameObject Find(string name) { return GameObject.Find("UI Root/Camera/Panel/" + name); }
	static GameObject Stock(string name) { return Find("StockPanel/" + name); }

	[Fact]
	public void RestockTotalsSlotsBuysSlowForCoinsFastForAGemAndLightsTheButtonWhenFoodRunsLow()
	{
		Host.Fresh(1, 2);
		Host.Save<long>("totalMoney", 100);
		PlayGameController p = GamePlayScene.Load();
		Player.Run(1.1f);
		UI2DSprite light = p.btnRestock.transform.Find("Background").GetComponent<UI2DSprite>();
		// With every stock full, the restock button's light is gray.
		Assert.Equal(Color.gray, light.color);
		// Each mistake spends one of Meat's five portions, which leaves one and lights the button.
		for (int i = 0; i < 4; i++) Misplace("Meat");
		Assert.Equal(Color.white, light.color);             // one Meat left
		Host.Click(GamePlayScene.StockButton);
		Player.Run(0.4f);
		foreach (string s in new[] { "DockItem2", "DockItem1", "DockItem5" }) Host.Click(Stock(s));
		Assert.Equal("$20", p.stockPanel.totalPriceLabel.text);  // Tomato (DockItem5) is not sold in city 1
		// The slow buy charges the $20 at once, 100 - 20 = 80 coins, and clears the selection.
		Host.Click(Stock("BigDockItem/Buy1"));
		Assert.Equal("80", p.coinLabel.text);
		Assert.Equal("$0", p.stockPanel.totalPriceLabel.text);
		// The slow delivery lands between 9.9 s and 10.1 s after buying, refills Meat to 5 and
		// turns the light gray again.
		Player.Run(9.9f);
		Assert.Equal(1, GamePlayScene.Food("Meat").getActiveChildCount());
		Player.Run(0.2f);
		Assert.Equal(5, GamePlayScene.Food("Meat").getActiveChildCount());
		Assert.Equal(Color.gray, light.color);

		GamePlayScene.Put("Meat");
		Host.Click(Stock("DockItem2"));
		Host.Click(Stock("BigDockItem/Buy3"));              // no gem: nothing bought
		Assert.NotNull(Find("PopupOverGems(Clone)"));
		Assert.Equal("80", p.coinLabel.text);
		// With one gem, the fast buy spends it plus 10 coins, 80 - 10 = 70, and refills Meat
		// within about 3 s.
		Host.Save<long>("totalGem", 1);
		Host.Click(Stock("BigDockItem/Buy3"));
		Assert.Equal(0, GamePublic.getGems());
		Assert.Equal("70", p.coinLabel.text);
		Player.Run(2.9f);
		Assert.Equal(4, GamePlayScene.Food("Meat").getActiveChildCount());
		Player.Run(0.2f);
		Assert.Equal(5, GamePlayScene.Food("Meat").getActiveChildCount());
	}

	// Drops a food alone on the tray, a mistake that uses one portion, and trashes the tray.
	static void Misplace(string food)
	{
		GamePlayScene.Put(food);
		GamePlayScene.Drag(GamePlayScene.Tray, GamePlayScene.Bin);
	}

	// Clicks a power button, checks the confirm popup's price and confirms.
	static void Power(GameObject button, string price)
	{
		Host.Click(button);
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		ConfirmPopupControler popup = Find("ConfirmPopup(Clone)").GetComponent<ConfirmPopupControler>();
		Assert.Equal(price, popup.price.text);
		Host.Click(popup.transform.Find("btnBuy").gameObject);
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Player.Frame();
	}

	[Fact]
	public void PowersPayGemsThroughTheConfirmPopupAndTooFewGemsOfferAFreeGemVideo()
	{
		Host.Fresh(1, 2);
		Host.Save<long>("totalGem", 6);
		PlayGameController p = GamePlayScene.Load();
		// Builds the gem-shortage and video popups that the scene lacks, with a Close button
		// running ClosedPopup and the Message label that the last check reads.
		GameObject over = Host.Obj("PopupOverGems", null, "PopupOverGem");
		Host.Button("Close", over, over.AddComponent<PopupOverGems>(), "ClosedPopup");
		Host.Prefab("Prefab/PopupOverGems", over);
		GameObject video = Host.Obj("PopupVideo");
		for (int i = 0; i < 4; i++) Host.Obj("Part" + i, video);
		Host.Add<UILabel>("Message", video);
		Host.Prefab("Prefab/PopupVideo", video);
		MyCharacterController c = GamePlayScene.Ordered();
		Player.Run(3);                                      // the title has gone

		// Gem costs are freeze 1, restock 2 and fast maker 3, taking 6 down to 0, and restock also
		// refills Meat at once.
		Power(p.btnFreeeze, "1");
		Assert.Equal(5, GamePublic.getGems());
		for (int i = 0; i < 4; i++) Misplace("Meat");
		Power(p.btnRestock, "2");
		Assert.Equal(3, GamePublic.getGems());
		Assert.Equal(5, GamePlayScene.Food("Meat").getActiveChildCount());
		Assert.Equal(Color.gray, p.btnRestock.transform.Find("Background").GetComponent<UI2DSprite>().color);
		Power(p.btnFastMaker, "3");
		Assert.Equal(0, GamePublic.getGems());
		// With the fast maker on, the waiting customer is served within 5 s with no move by the
		// player.
		Player.Run(5);
		Assert.False(c);                                    // served and gone
		Assert.True(p.moneyEarner >= 20);

		// Without gems, confirming still resumes the game, but a frame later it pauses again
		// behind the gem-shortage popup; closing that popup opens the video offer of a free gem
		// rather than coins.
		Power(p.btnFreeeze, "1");                           // no gem left
		Assert.Equal(0, GamePublic.getGems());
		Player.Frame();
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		Host.Click(Find("PopupOverGems(Clone)/Close"));
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Assert.Contains("FREE GEM", Find("PopupVideo(Clone)/Message").GetComponent<UILabel>().text);
		Assert.False(AdsviewVideo.isCoin);
	}

	// Plays a day of the current city with these tallies until its clock runs out with nobody left.
	static GameOverController EndDay(int level, int earned, int spent, int stars, int persons)
	{
		GamePublic.current_level = level;
		PlayGameController p = GamePlayScene.Load();
		Player.Run(1.1f);
		// Clears the customers so the day can end as soon as the clock is out, then sets the
		// tallies that the end screen shows.
		p.removeAllPerson();
		p.addCoin(earned);
		p.addCoin(-spent);
		PlayGameController.totalStar = stars;
		PlayGameController.totalPerson = persons;
		p.timeLeft = 0;
		Player.Run(3);
		Assert.Equal(GamePublic.GameState.GameOver, GamePublic.currentState);
		GameObject o = Find("GameOver(Clone)");
		// A failed day shows GameWrong instead of GameOver, so this returns null.
		return o ? o.GetComponent<GameOverController>() : null;
	}

	static string Star(GameOverController o) { return o.LabelMessage.mainTexture.name; }

	[Fact]
	public void EndOfDayShowsProfitKeepsBestAndStarsUnlocksNextDayAndOffersTheStarterPack()
	{
		Host.Fresh(2, 1);
		PlayGameController.countGameOverRating = 0;
		Host.Save("unlockPower2type3", true);
		// Earned 200 and spent 50, but the expenses shown are 40, so profit is 200 - 40 = 160,
		// which as the first result is also the best profit.
		GameOverController o = EndDay(1, 200, 50, 3, 1);
		Assert.Equal("200", o.moneyEarner.text);
		Assert.Equal("40", o.expenses.text);                // the type-3 power forgives 20%
		Assert.Equal("160", o.profit.text);
		Assert.Equal("160", o.bestProfit.text);
		Assert.Equal("star3", Star(o));
		// Three stars save a flag that the next day is unlocked.
		Assert.True(Host.Load<bool>("lastDayUnlock22"));
		// A weaker second run keeps the best profit of 160 and the saved star total of 3.
		o = EndDay(1, 100, 0, 1, 1);
		Assert.Equal("160", o.bestProfit.text);
		Assert.Equal("star1", Star(o));
		Assert.Equal(3, Host.Load<int>("totalStar21"));
		Assert.Null(Find("RatePopup(Clone)"));

		Assert.Null(EndDay(1, 100, 0, 0, 1));               // 0 stars a customer: failed
		Assert.NotNull(Find("GameWrong(Clone)"));
		Assert.NotNull(Find("Startpacker(Clone)"));
		Assert.NotNull(Find("RatePopup(Clone)"));           // third game over
		Assert.Equal(0, Host.Load<int>("indexShowStarpacker1"));
		EndDay(2, 100, 0, 2, 1);
		Assert.Null(Find("Startpacker(Clone)"));
		EndDay(2, 100, 0, 2, 1);
		Assert.NotNull(Find("Startpacker(Clone)"));         // every second day under three stars
		// After the store object is added and a frame is run, the starter-pack purchase event
		// stops later failed days from offering the pack.
		Host.Add<init>("Store");
		Player.Frame();
		StoreEvents.OnItemPurchased(Mysoomla.SB_PACK, "");
		EndDay(2, 100, 0, 0, 1);
		Assert.NotNull(Find("GameWrong(Clone)"));
		Assert.Null(Find("Startpacker(Clone)"));
	}

	[Fact]
	public void EndOfDayAddsProfitAndTheType1BonusToTotalMoney()
	{
		Host.Fresh(2, 1);
		Host.Save("unlockPower2type1", true);
		// Profit is 200 - 50 = 150, and the type-1 bonus adds 15, which gives 165 in total money.
		Assert.Equal("165", EndDay(1, 200, 50, 3, 1).totalMoney.text);
		Host.Save("lastSelectProfile", 2);
		Host.Save<long>("totalMoney2", 5000);
		// With profile 2 selected, the 165 lands on its 5000, while profile 0 keeps its own 165.
		Assert.Equal("5165", EndDay(9, 200, 50, 3, 1).totalMoney.text);   // goal 600, met by profile 2's balance
		Assert.Equal(5165, GamePublic.getCoinsByProfile(2));
		Assert.Equal(165, GamePublic.getCoinsByProfile(0));
	}

	[Fact]
	public void EndOfDayButtonsGoNextRestartOrToTheMenuAndTheLastTrainingDayPaysOnce()
	{
		Host.Fresh(1, 9);
		Host.Save<long>("totalMoney", 50);
		Host.Save<long>("totalGem", 4);
		// Ending the last training day shows DoneTraining, whose text names the saved 50 coins and
		// 4 gems.
		GameOverController o = EndDay(9, 400, 0, 3, 1);
		Assert.Contains("50 coins and 4 gems", Find("DoneTraining(Clone)/Label").GetComponent<UILabel>().text);
		// Next opens the power panel; its Play button closes that panel and fills the stage grid
		// with 10 entries.
		Host.Click(Host.Button("Next", o.gameObject, o, "nextLevel"));
		Assert.NotNull(Find("PowerPanel(Clone)"));
		Player.Frame();
		Host.Click(Find("PowerPanel(Clone)/Play"));
		Player.Frame();
		Assert.Null(Find("PowerPanel(Clone)"));
		Assert.Equal(10, Find("StagePanel(Clone)/Grid").transform.childCount);
		Host.Click(Host.Button("Restart", o.gameObject, o, "onRestart"));
		Assert.Null(Find("GameOver(Clone)"));
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// A second end of the same day shows no DoneTraining: it is given only once.
		o = EndDay(9, 400, 0, 3, 1);
		Assert.Null(Find("DoneTraining(Clone)"));
		GamePublic.current_level = 5;
		Host.Click(Host.Button("Again", o.gameObject, o.gameObject.AddComponent<RestartItemManager>(), "restartGamePlay"));
		Assert.Equal("Washing", Application.loadedLevelName);
		o = EndDay(2, 100, 0, 3, 1);
		Host.Click(Host.Button("Menu", o.gameObject, o, "onGoToMenuScene"));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	// Opens the pause menu from its button and clicks its button running method twice, a frame apart.
	static void Pause(string method)
	{
		Host.Click(Find("PauseButton"));
		Player.Frame();
		Assert.Equal(GamePublic.GameState.GamePause, GamePublic.currentState);
		GameObject menu = Find("PauseMenu(Clone)");
		GameObject b = Host.Button(method, menu, menu.GetComponent<PauseMenuController>(), method);
		Host.Click(b);
		Player.Frame();
		// A second click on the same entry must leave no menu, and the caller's totals show
		// whether an offer paid twice.
		Host.Click(b);
		Assert.Null(Find("PauseMenu(Clone)"));
	}

	[Fact]
	public void PauseMenuPausesResumesRestartsGoesToTheMapAndPaysEachOfferOnce()
	{
		Host.Fresh(1, 2);
		PlayGameController p = GamePlayScene.Load();
		Player.Run(4);
		Host.Click(Find("PauseButton"));
		Player.Run(1);
		string time = p.timeLabel.text;
		Player.Run(2);
		Assert.Equal(time, p.timeLabel.text);
		Host.Click(Host.Button("Resume", Find("PauseMenu(Clone)"), Find("PauseMenu(Clone)").GetComponent<PauseMenuController>(), "CloseMenuItem"));
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Player.Frame();

		// Pause clicks each rating entry twice, yet together they leave 12000 coins and 60 gems,
		// and each entry saves its flag.
		Pause("CloseMenuItem123");
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Pause("gotoURLRating123");
		Assert.Contains("facebook", Application.lastURL);
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		Pause("gotoURLRatingDoneTraining");
		Pause("gotoURLRating");
		Assert.Equal(GamePublic.gameurl, Application.lastURL);
		Assert.Equal(12000, GamePublic.getCoins());
		Assert.Equal(60, GamePublic.getGems());
		foreach (string tag in new[] { "isRating1", "isRatingDoneTraining", "isRating" }) Assert.True(Host.Load<bool>(tag));

		Pause("onRestart");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Pause("gotoGameMenu");
		Assert.Equal("WorldScene", Application.loadedLevelName);
		GamePlayScene.Load();
		// After the map entries and the reload there are 12500 coins and 65 gems, 500 and 5 more
		// than after the ratings.
		Pause("gotoGameMenu1");
		Assert.Equal("WorldScene", Application.loadedLevelName);
		Assert.Equal(12500, GamePublic.getCoins());
		Assert.Equal(65, GamePublic.getGems());
	}
}
