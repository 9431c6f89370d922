/*
 * Exercises the power shop and the restaurant decor panel through built scene objects. It covers
 * item selection, the purchase button state, the confirm popup, the fall-back to top-up panels
 * when funds are short, and the keys that record purchases and the chosen decor. Opened counts
 * instantiated copies under the UI panel to tell which popup a click produced.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static GameObject Child(Component c, string path) { return c.transform.Find(path).gameObject; }

	static int Opened(string name)
	{
		// Instantiate names a copy after its source plus (Clone), so this counts how many times
		// the named prefab was opened under the panel.
		return GameObject.Find("UI Root/Camera/Panel").transform.Cast<Transform>().Count(t => t.name == name + "(Clone)");
	}

	// The shop button, the power panel, its grid items, the confirm popup and the top-up panels.
	static PowerManager OpenPowerShop()
	{
		GameObject panel = Host.UIRoot();
		Host.PowerPanel();
		Host.ConfirmPopup();
		Host.Prefab("Prefab/CoinPanel", Host.Obj("CoinPanel"));
		Host.Prefab("Prefab/GemPanel", Host.Obj("GemPanel"));
		Host.Click(Host.Button("Shop", panel, Host.Add<ShopButtonManager>("ShopButtonManager"), "openShopPanel"));
		Player.Frame();
		Player.Frame();
		return GameObject.Find("UI Root/Camera/Panel/PowerPanel(Clone)").GetComponent<PowerManager>();
	}

	// Power type 1..4, city 1..4: each type's header comes first in the grid.
	static ShopItemManager Item(PowerManager pm, int type, int city)
	{
		// Each power type takes five children, its header then cities 1 to 4. Type 1 city 1 is
		// child 1 and type 4 city 4 is child 19, which is why the grid holds 20.
		return pm.gridItem.transform.GetChild((type - 1) * 5 + city).GetComponent<ShopItemManager>();
	}

	static ConfirmPopupControler Confirm()
	{
		return GameObject.Find("UI Root/Camera/Panel/ConfirmPopup(Clone)").GetComponent<ConfirmPopupControler>();
	}

	[Fact]
	public void PowerShopBuysAnOpenCitysPowerThroughTheConfirmPopup()
	{
		Host.Fresh();
		GamePublic.addCoins(600);
		PowerManager pm = OpenPowerShop();
		Assert.Equal(20, pm.gridItem.transform.childCount);
		Assert.Equal("g50", Item(pm, 4, 4).price);
		ShopItemManager item = Item(pm, 1, 1);
		// With 600 coins the 500-coin item at type 1, city 1 is affordable, so the purchase button
		// shows its enabled texture.
		Host.Click(item.gameObject);
		Assert.Equal("Level 1", Child(pm, "titleLabel").GetComponent<UILabel>().text);
		Assert.Equal("500 coins", Child(pm, "priceLabel").GetComponent<UILabel>().text);
		Assert.Equal("button-purchase2", pm.btnPurchase.mainTexture.name);
		Host.Click(Child(pm, "Buy"));
		ConfirmPopupControler cp = Confirm();
		Assert.Equal("Increase profit by 10%", cp.title.text);
		Assert.Equal("500", cp.price.text);
		Assert.True(cp.iconCoin.activeSelf);
		// Confirming leaves 600 - 500 = 100 coins, saves unlockPower1type1, turns the item's
		// texture on and closes the popup after a frame.
		Host.Click(Child(cp, "btnBuy"));
		Player.Frame();
		Assert.Equal(100, GamePublic.getCoins());
		Assert.True(Host.Load<bool>("unlockPower1type1"));
		Assert.Equal("on", Child(item, "Texture").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal(0, Opened("ConfirmPopup"));
	}

	[Fact]
	public void PowerShopRules_LockedCityShortFundsGemsAndOwnedItem()
	{
		Host.Fresh();
		GamePublic.CURRENTLY_LEVEL = 1;
		// lastMessage is cleared so the final check sees only this test's dialog.
		DialogManager.Instance.lastMessage = null;
		PowerManager pm = OpenPowerShop();
		GameObject buy = Child(pm, "Buy");
		// Nothing chosen and this day's tier unaffordable: the coin panel.
		Assert.Equal("button-purchase-off", pm.btnPurchase.mainTexture.name);
		Host.Click(buy);
		Assert.Equal(1, Opened("CoinPanel"));
		// A locked city's item cannot be chosen.
		Host.Click(Item(pm, 1, 2).gameObject);
		Assert.False(Item(pm, 1, 2).isSelectItem);
		// Item 1, 1 costs 500 coins and the balance is 0, so Buy opens a second coin panel instead
		// of the confirm popup.
		Host.Click(Item(pm, 1, 1).gameObject);
		Host.Click(buy);
		Assert.Equal(2, Opened("CoinPanel"));
		// Selection is single: choosing type 2, city 1 drops type 1, city 1.
		Host.Click(Item(pm, 2, 1).gameObject);
		Assert.False(Item(pm, 1, 1).isSelectItem);
		// This item is paid in gems. With none, Buy opens the gem panel, and after 5 are added the
		// confirm popup shows the gem icon and the purchase takes all 5.
		Host.Click(buy);
		Assert.Equal(1, Opened("GemPanel"));
		GamePublic.addGems(5);
		Host.Click(buy);
		Assert.True(Confirm().iconGem.activeSelf);
		Host.Click(Child(Confirm(), "btnBuy"));
		Assert.Equal(0, GamePublic.getGems());
		Assert.True(Host.Load<bool>("unlockPower1type2"));
		GamePublic.addGems(5);
		// Buying an item already owned stops at a dialog message, even with enough gems.
		Host.Click(buy);
		Assert.Equal("You already bought this item.", DialogManager.Instance.lastMessage);
		// The buy-power dialog's gem button opens the gem panel and closes the dialog.
		BuyPowerController bp = Host.Add<BuyPowerController>("BuyPower");
		Host.Click(Host.Button("GetGems", bp.gameObject, bp, "openGemsPanel"));
		Player.Frame();
		Assert.Equal(2, Opened("GemPanel"));
		// Unity's bool conversion is false for a destroyed object, so this checks that the dialog
		// closed itself.
		Assert.False(bp);
	}

	// The decor panel in the map's panel, with the map's seeded decor keys and its four category tabs.
	static MyRestaurantPanelController DecorPanel(int city)
	{
		// Seeds the city's ten table keys and the ten plate keys, each naming the texture that the
		// cell and the preview show.
		for (int i = 1; i <= 10; i++) {
			Host.Save("lvl" + city + "_imageTable" + i, "lvl" + city + "_tb" + i);
			Host.Save("imagePlate" + i, "p" + i);
		}
		// The cell prefab is tagged RestaurantItem and its button calls MyRestaurantItems.Select.
		// The confirm box starts hidden, and each category tab points back at the panel.
		GameObject r = Host.Obj("MyRest", null, "RestaurantItem");
		MyRestaurantItems mi = r.AddComponent<MyRestaurantItems>();
		Host.Add<UITexture>("Item", r);
		Host.Add<UILabel>("Label", Host.Obj("Price", r));
		r.AddComponent<UIButton>().onClick.Add(new EventDelegate(mi, "Select"));
		Host.Prefab("Prefab/RestaurantItem/MyRest", r);
		Host.Prefab("Prefab/PopupOverCoins", Host.Obj("PopupOverCoins"));
		GameObject p = Host.Obj("MyRestaurant", Host.UIRoot());
		MyRestaurantPanelController m = p.AddComponent<MyRestaurantPanelController>();
		m.resourceFolderName = "Decor";
		m.gridItem = Host.Add<UIGrid>("Grid", p);
		m.restaurantItem = Host.Add<UITexture>("Preview", p);
		m.labelItem = Host.Add<UILabel>("Title", p);
		m.textPurchase = Host.Add<UILabel>("Prompt", p).gameObject;
		m.purchaseButton = Host.Button("Purchase", p, m, "OnPurchaseItemSelect");
		m.confimPurchase = Host.Obj("Confirm", p);
		Host.Button("Yes", m.confimPurchase, m, "YesConfimPurchase");
		m.confimPurchase.SetActive(false);
		m.playButton = Host.Button("Play", p, m, "onClickPlayButton");
		foreach (string c in new[] { "Table", "SmallTable", "Plate", "LargerBowl" }) {
			GameObject b = Host.Obj(c + "Button", p, "CatoloryButton");
			CatoloryButtonManager cb = b.AddComponent<CatoloryButtonManager>();
			cb.nomal = Host.Add<UITexture>("Normal", b);
			cb.select = Host.Add<UITexture>("Selected", b);
			cb.mrpc = m;
			b.AddComponent<UIButton>().onClick.Add(new EventDelegate(cb, "onSelect"));
		}
		Player.Frame();
		Player.Frame();
		return m;
	}

	static GameObject Cell(MyRestaurantPanelController m, int i) { return m.gridItem.transform.GetChild(i).gameObject; }

	static void Buy(MyRestaurantPanelController m)
	{
		Host.Click(m.purchaseButton);
		Host.Click(Child(m, "Confirm/Yes"));
	}

	[Fact]
	public void DecorBrowseBuyAndPlaySavesTheChoiceTheDayReads()
	{
		Host.Fresh();
		MyRestaurantPanelController m = DecorPanel(1);
		Assert.Equal("TABLE", m.labelItem.text);
		Assert.Equal("lvl1_tb1", m.restaurantItem.mainTexture.name);
		// Switching tab relabels the panel and refills the grid with ten plates. Cell 1 is the
		// second one, p2.
		Host.Click(Child(m, "PlateButton"));
		Player.Frame();
		Assert.Equal("PLATE", m.labelItem.text);
		Assert.Equal(10, m.gridItem.transform.childCount);
		GameObject p2 = Cell(m, 1);
		Host.Click(p2);
		Player.Frame();
		Assert.Equal("p2", m.restaurantItem.mainTexture.name);
		Assert.Equal("Would you like to buy Plate for 200 coins ?", m.textPurchase.GetComponent<UILabel>().text);
		// With 0 coins the confirmed buy opens the out-of-coins popup. After 250 more coins it
		// spends 200, leaving 50, saves boughtp2, and hides the price and the purchase button.
		Buy(m);
		Assert.Equal(1, Opened("PopupOverCoins"));
		GamePublic.addCoins(250);
		Buy(m);
		Assert.Equal(50, GamePublic.getCoins());
		Assert.True(Host.Saved("boughtp2"));
		Assert.False(Child(p2.GetComponent<MyRestaurantItems>(), "Price").activeSelf);
		Assert.False(m.purchaseButton.activeSelf);
		// Play closes the panel and saves the previewed plate as newestPlate.
		Host.Click(m.playButton);
		Player.Frame();
		Assert.False(m);
		Assert.Equal("p2", Host.Load<string>("newestPlate"));
	}

	[Fact]
	public void DecorRules_TablePricesSavedPreviewBoughtItemsAndTableKeyPerCity()
	{
		// Tables 3 and 5 of city 2 are owned, and table 3 was the last choice.
		Host.Fresh(2);
		Host.Save("boughtlvl2_tb3", true);
		Host.Save("boughtlvl2_tb5", true);
		Host.Save("newestTable_lvl2", "lvl2_tb3");
		MyRestaurantPanelController m = DecorPanel(2);
		// Table prices differ per cell and are read from each cell's Price label.
		string prices = string.Join(" ", Enumerable.Range(0, 10).Select(i => Child(Cell(m, i).GetComponent<MyRestaurantItems>(), "Price/Label").GetComponent<UILabel>().text));
		Assert.Equal("100 200 100 100 100 300 100 200 300 100", prices);
		// The saved choice becomes the preview and the selected cell, and its price is hidden
		// because it is owned.
		Assert.Equal("lvl2_tb3", m.restaurantItem.mainTexture.name);
		Assert.True(Cell(m, 2).GetComponent<MyRestaurantItems>().isSelected);
		Assert.False(Child(Cell(m, 2).GetComponent<MyRestaurantItems>(), "Price").activeSelf);
		// Cell 3 is table 4, not owned, so the purchase button shows. Cell 4 is table 5, owned, so
		// the button hides.
		Host.Click(Cell(m, 3));
		Assert.True(m.purchaseButton.activeSelf);
		Host.Click(Cell(m, 4));
		Assert.False(m.purchaseButton.activeSelf);
		// Play saves the owned table last previewed rather than the earlier choice, and only under
		// city 2's key.
		Host.Click(m.playButton);
		Assert.Equal("lvl2_tb5", Host.Load<string>("newestTable_lvl2"));
		Assert.False(Host.Saved("newestTable_lvl1"));
	}
}
