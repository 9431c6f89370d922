/*
 * Checks the static GamePublic helpers: balances, stars and active cities are read and written
 * under the selected profile, each city reports its foods, drinks and recipe lists, and seconds
 * format as minutes and seconds. Host.Fresh resets saved state before each case.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GamePublicTests
{
	[Fact]
	public void BalancesStarsAndCitiesAreKeptPerProfile()
	{
		Host.Fresh();
		Assert.Equal("", GamePublic.selectProfile);
		Assert.Equal(0, GamePublic.getCoins());
		GamePublic.addCoins(100);
		GamePublic.addGems(5);
		// Saving slot 2 moves every later read and write to that profile, while the earlier 100
		// coins and 5 gems stay with profile 0.
		Host.Save("lastSelectProfile", 2);
		Assert.Equal("2", GamePublic.selectProfile);
		GamePublic.addCoins(30);
		GamePublic.addCoins(-10);
		GamePublic.addGems(2);
		GamePublic.updateCityActive("3");
		// Only the first two star keys count for profile 2: 3 + 2 = 5, and the 9 under the third
		// key is left out.
		Host.Save("totalStar122", 3);
		Host.Save("totalStar492", 2);
		Host.Save("totalStar502", 9);
		Assert.Equal(20, GamePublic.getCoins());
		Assert.Equal(2, GamePublic.getGems());
		Assert.Equal(100, GamePublic.getCoinsByProfile(0));
		Assert.Equal(5, GamePublic.getGemsByProfile(0));
		Assert.Equal(5, GamePublic.getStarsByProfile(2));
		Assert.Equal(0, GamePublic.getStarsByProfile(1));
		// City 1 reads as active without ever being unlocked, and city 3 only because of
		// updateCityActive above.
		Assert.True(GamePublic.isActiveCity("1") && GamePublic.isActiveCity("3"));
		Assert.False(GamePublic.isActiveCity("2"));
		Host.Save("lastSelectProfile", 0);
		Assert.False(GamePublic.isActiveCity("3"));
		Assert.Equal(100, GamePublic.getCoins());
	}

	[Theory]
	[InlineData(1, "Buns Meat Cheese Lectuce", "Coca", "Meat|Meat Cheese|Meat Cheese Lectuce")]
	[InlineData(2, "Buns Meat Cheese Lectuce Tomato", "Coca Juice", "Meat|Meat Cheese|Meat Cheese Lectuce|Meat Tomato Lectuce")]
	[InlineData(3, "Buns Meat Cheese Lectuce Tomato Cucumber", "Coca Juice Milk", "Meat|Meat Cheese|Meat Cheese Lectuce|Meat Tomato Lectuce|Meat Cheese Cucumber")]
	[InlineData(4, "Buns Meat Cheese Lectuce Tomato Cucumber Meat1", "Coca Juice Milk", "Meat|Meat Cheese|Meat Cheese Lectuce|Meat Tomato Lectuce|Meat Cheese Cucumber|Meat1 Cheese Tomato")]
	public void CityOffersItsFoodsDrinksAndFormulas(int city, string foods, string drinks, string formulas)
	{
		Host.Fresh(city);
		Assert.Equal(foods, string.Join(" ", GamePublic.activeFoodInlevel()));
		Assert.Equal(drinks, string.Join(" ", GamePublic.activeDrinkInLevel()));
		List<List<string>> given = GamePublic.bakeryFomula();
		Assert.Equal(formulas, string.Join("|", given.ConvertAll(f => string.Join(" ", f))));
		// Clearing the returned list must not change the next call, so bakeryFomula hands out a
		// fresh list each time.
		given[0].Clear();
		Assert.Equal("Meat", GamePublic.bakeryFomula()[0][0]);
	}

	[Theory]
	[InlineData(0f, "00:00")]
	[InlineData(59.9f, "00:59")]
	[InlineData(120f, "02:00")]
	[InlineData(605f, "10:05")]
	public void TimeReadsAsMinutesAndSeconds(float seconds, string text)
	{
		Host.Fresh();
		// 59.9 seconds reads 00:59, so fractions are cut off, not rounded, and 605 seconds becomes
		// 10 minutes 5 seconds.
		Assert.Equal(text, GamePublic.convertTimeToHumanReading(seconds));
	}
}
