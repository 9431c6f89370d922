/*
 * Plays the GamePlay scene through GamePlayScene's moves to check customers' orders, dishes built
 * and served, mistakes, pay and stars, frozen patience, the tutorial steps and a day's end. Each
 * test resets the host with Host.Fresh, loads the scene and advances simulated time with
 * Player.Run, so every timing asserted is counted from those runs.
 */
using UnityEngine;
using Xunit;

public class CounterTests
{

	[Fact]
	public void ADayAtTheCounterServesOrdersAndEndsWhenTimeIsOutAndNoCustomerIsLeft()
	{
		Host.Fresh(1, 2);
		PlayGameController pgc = GamePlayScene.Load();
		// The day starts one second after loading, so at 0.95 s nobody has come, and 0.1 s later
		// the first customer stands at the counter.
		Player.Run(0.95f);
		Assert.Empty(pgc.personArray);
		Player.Run(0.1f);
		MyCharacterController c = Assert.Single(GamePlayScene.Customers());
		GamePlayScene.Put("Dia");
		GamePlayScene.Put("Buns");
		GamePlayScene.ServeDish(c);                         // menu not read yet: nothing to serve, no error
		Assert.Null(GameObject.FindWithTag("ErrorFoodPerson"));
		Assert.Same(c, GamePlayScene.Ordered());
		GamePlayScene.ServeDish(c);                         // plate and buns alone: wrong dish
		Assert.Single(GameObject.FindGameObjectsWithTag("ErrorFoodPerson"));
		GamePlayScene.Put("Dia");                           // a plate on a full tray breaks the rules
		Assert.NotNull(GameObject.FindWithTag("ErrorFood"));
		GamePlayScene.Put("Meat");                          // after a mistake: discarded, back in stock
		Assert.Equal(3, GamePlayScene.Tray.transform.childCount);
		// The Meat took no portion: its stock still holds all five.
		Assert.Equal(5, GamePlayScene.Food("Meat").getActiveChildCount());
		GamePlayScene.ServeDish(c);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("ErrorFoodPerson").Length);
		GamePlayScene.Drag(GamePlayScene.Tray, GamePlayScene.Bin);
		Assert.Equal(0, GamePlayScene.Tray.transform.childCount);
		Assert.Equal("Coca", c.drinkRequest.tag);
		GamePlayScene.Serve(c);                             // Bakery2 by drags, then a Coca from the dock
		Assert.False(c);
		Assert.Equal("30", pgc.coinLabel.text);
		Assert.Equal(3, PlayGameController.totalStar);
		// Moves the clock to 14.95 s: the first customer came at about 1 s, so the next one, due
		// 14 s later, is still absent.
		Player.Run(14.95f - Time.time);
		Assert.Empty(GamePlayScene.Customers());
		Player.Run(0.1f);
		Assert.Single(GamePlayScene.Customers());           // every 14 s on day 2 of city 1
		// The clock reads 00:00 at 124 s, so at 15.05 s there are 108.95 s left, which the label
		// shows as 01:48.
		Assert.Equal("01:48", pgc.timeLabel.text);
		Player.Run(124 - Time.time, 0.1f);
		Assert.Equal("00:00", pgc.timeLabel.text);
		Assert.NotEmpty(GamePlayScene.Customers());
		Assert.Equal(GamePublic.GameState.GameRunning, GamePublic.currentState);
		// 45 more seconds end the day, and the GameWrong screen marks it as failed.
		Player.Run(45, 0.1f);
		Assert.Equal(GamePublic.GameState.GameOver, GamePublic.currentState);
		Assert.NotNull(GameObject.Find("GameWrong(Clone)"));
	}

	[Theory]
	[InlineData(2, "Salad")]
	[InlineData(3, "Batnho-smallsoup")]
	[InlineData(3, "Batnho-bigsoup")]
	public void SaladAndSoupAreBuiltInTheirBowlsAndServed(int city, string dish)
	{
		Host.Fresh(city, 1);
		PlayGameController pgc = GamePlayScene.Load();
		MyCharacterController c = GamePlayScene.Ordered(dish);
		GamePlayScene.MakeDish(c);
		Assert.Equal(c.foodRequest.tag, GamePlayScene.Tray.transform.GetChild(0).tag);
		// Read before serving: a customer with a drink request pays 30, and one without pays 20.
		int pay = c.drinkRequest ? 30 : 20;
		GamePlayScene.ServeDish(c);
		if (c) GamePlayScene.GiveDrink(c);
		Assert.False(c);
		Assert.Equal(pay, pgc.moneyEarner);
	}

	[Fact]
	public void TutorialOfTheFirstDayAdvancesWithTheRightMovesAndEndsAtTheTrash()
	{
		Host.Fresh(1, 0);
		PlayGameController pgc = GamePlayScene.Load();
		Player.Run(1.1f);
		Assert.Equal(1, pgc.helpb);
		Host.Click("UI Root/Camera/Panel/HelpContainer/B1(Clone)");
		MyCharacterController c = GamePlayScene.Ordered();
		Assert.Equal("Bakery3", c.foodRequest.name);
		Assert.Equal(3, pgc.helpb);
		GamePlayScene.Put("Buns");                          // only the plate may be picked now: put back
		Assert.Equal(5, GamePlayScene.Food("Buns").getActiveChildCount());
		Assert.Equal(0, GamePlayScene.Tray.transform.childCount);
		// Plate, buns and three fillings make Bakery3, one step for each right move: 3 + 5 = 8.
		foreach (string t in new[] { "Dia", "Buns", "Meat", "Cheese", "Lectuce" }) GamePlayScene.Put(t);
		Assert.Equal(8, pgc.helpb);
		GamePlayScene.ServeDish(c);
		Assert.Equal(10, pgc.helpb);
		GamePlayScene.ToggleDrinks();
		GamePlayScene.Tap(GamePlayScene.Dock("Coca"));
		// Tapping Coca starts a pour of about 2 s, and 2.1 s later the tutorial is at step 12.
		Player.Run(2.1f);
		Assert.Equal(12, pgc.helpb);
		GamePlayScene.Drag(GamePlayScene.Dock("Coca"), c.gameObject);
		Assert.False(c);
		Assert.Equal(13, pgc.helpb);
		Assert.NotNull(GameObject.FindWithTag("ErrorFood"));  // step 12's plate to trash
		GamePlayScene.Drag(GamePlayScene.Tray, GamePlayScene.Bin);
		Assert.False(PlayGameController.isHelp);
		Assert.Equal(0, GamePlayScene.Tray.transform.childCount);
		Assert.Single(GamePlayScene.Customers());
	}

	[Fact]
	public void TutorialOfTheSecondDayStartsAtThePowerUpSteps()
	{
		Host.Fresh(1, 1);
		PlayGameController pgc = GamePlayScene.Load();
		// The second day skips the early steps: hint B13 shows at 1.1 s and nobody has come yet.
		Player.Run(1.1f);
		Assert.NotNull(GameObject.Find("UI Root/Camera/Panel/HelpContainer/B13(Clone)"));
		Assert.Empty(GamePlayScene.Customers());
		Host.Click(GamePlayScene.StockButton);
		Assert.Equal(15, pgc.helpb);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(11, 2)]
	[InlineData(21, 1)]
	[InlineData(31, 0)]
	public void AServedBurgerPaysAndGivesStarsByPatience(int wait, int stars)
	{
		Host.Fresh(1, 2);
		PlayGameController pgc = GamePlayScene.Load();
		MyCharacterController c = GamePlayScene.Ordered();
		// Pay is 30 whatever the wait, but stars drop one at each tested wait: 0 s gives 3, 11 s
		// gives 2, 21 s gives 1 and 31 s gives none.
		Player.Run(wait);
		GamePlayScene.Serve(c);
		Assert.False(c);
		Assert.Equal(30, pgc.moneyEarner);
		Assert.Equal(stars, PlayGameController.totalStar);
	}

	[Fact]
	public void FreezingHoldsPatienceAndACustomerOutOfPatienceLeavesUnpaid()
	{
		Host.Fresh(1, 2);
		PlayGameController pgc = GamePlayScene.Load();
		MyCharacterController c = GamePlayScene.Ordered();
		GamePublic.addGems(1);
		pgc.freezeClientPatient();
		// While frozen, the customer is still in the first waiting state after 14 s, and it
		// reaches CharacterWaiting1 by 16 s.
		Player.Run(14);
		Assert.Equal(MyCharacterController.CharacterState.CharacterWaiting, c.currentState);
		Player.Run(2);
		Assert.Equal(MyCharacterController.CharacterState.CharacterWaiting1, c.currentState);
		Player.Run(30);
		Assert.False(c);
		Assert.Equal(0, pgc.moneyEarner);
		Assert.Equal(0, PlayGameController.totalStar);
	}

	[Theory]
	[InlineData("Meat", true)]
	[InlineData("Buns", true)]
	[InlineData("Dia Dia", true)]
	[InlineData("Dia Meat", true)]
	[InlineData("Dia Buns Meat Meat", true)]
	[InlineData("Dia Buns Tomato Cheese", true)]
	[InlineData("Noi-Soup-Small", true)]
	[InlineData("Dia Buns Meat Tomato Lectuce", false)]
	[InlineData("BatLon Lectuce Lectuce Tomato", false)]
	[InlineData("BatNho Noi-Soup-Big", false)]
	public void TheTrayKeepsItsPlacementRulesAndBurgerFormulas(string drops, bool error)
	{
		Host.Fresh(3, 1);
		GamePlayScene.Load();
		// Waits for the day to start, then drops each tag onto the tray in order; a row expects an
		// ErrorFood object exactly when error is true.
		Player.Run(1.1f);
		foreach (string d in drops.Split(' ')) GamePlayScene.Put(d);
		Assert.Equal(error, GameObject.FindWithTag("ErrorFood") != null);
	}
}
