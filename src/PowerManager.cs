/*
 * Drives a power-up shop panel. On start it shows the play button only after game over, picks a
 * stage texture from the current city, sets the purchase button texture from the current level,
 * and fills a grid with shop items for four power-up types. Each priced item calls selectItem when
 * clicked, which fills the title, description and price labels and sets the purchase button
 * texture for that item. onPurchaseItemSelect then finds the selected tagged item and opens a
 * confirmation popup, a coin or gem panel, or an already-bought dialog. The isSelected flag links
 * these two steps, and toggleDialog fades the panel in or out, destroying it after a fade-out.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerManager : MonoBehaviour {

    /// <summary>
    /// True while the panel is shown. toggleDialog flips it, and onFinishAnimation destroys the
    /// panel if it is false when a fade ends.
    /// </summary>
    public bool isExpand;

    /// <summary>
    /// Parent grid for every instantiated shop item; Start calls Reposition on it once all items
    /// are added.
    /// </summary>
    public UIGrid gridItem;

    /// <summary>
    /// Holds the description of the last selected item; onPurchaseItemSelect passes it to the
    /// confirmation popup as the item's name.
    /// </summary>
    public string namePowerUp;

    public UITexture btnPurchase;

    public GameObject shopItem;

    public WorldSceneController sceneCtrller;

    public GameObject playButton;

    bool canBuy = false;

    /// <summary>
    /// Texture names for the enabled and disabled purchase button; each load prefixes them with a
    /// Resources folder.
    /// </summary>
    string btnPurchaseOn = "button-purchase2";

    string btnPurchaseOff = "button-purchase-off";

    /// <summary>
    /// Set by selectItem and cleared by updatePurchaseButton; onPurchaseItemSelect looks for a
    /// selected item only while it is true.
    /// </summary>
    bool isSelected = false;

    /// <summary>
    /// Set by updatePurchaseButton when the current level's tier is unaffordable; a purchase click
    /// with nothing selected then opens the coin panel.
    /// </summary>
    bool cannotBuyNotSelected = false;

    bool shouldBuyCoinOrGem = false;

    int coinPrice = 0;

    int gemPrice = 0;

    /// <summary>
    /// Stays null for cities outside 1 to 3 and 5 to 7, so the shop item texture is then set to
    /// null.
    /// </summary>
    Texture icon;
    // Use this for initialization
    void Start()
    {


        // The play button appears only when the panel is opened after game over.
        if (GamePublic.currentState == GamePublic.GameState.GameOver)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }

        // Cities share three stage textures in pairs: 1 and 5 use stage1, 2 and 6 stage2, 3 and 7
        // stage3.
        if (GamePublic.current_city == 1 || GamePublic.current_city == 5)
        {
            icon = Resources.Load("stage/stage1") as Texture;
        }
        else if (GamePublic.current_city == 2 || GamePublic.current_city == 6)
        {
            icon = Resources.Load("stage/stage2") as Texture;
        }
        else if (GamePublic.current_city == 3 || GamePublic.current_city == 7)
        {
            icon = Resources.Load("stage/stage3") as Texture;
        }
        shopItem.GetComponent<UITexture>().mainTexture = icon;
        Debug.Log("Level may day::::" + GamePublic.CURRENTLY_LEVEL);

        // Runs before the items exist, so the button reflects only the current level until an item
        // is clicked.
        updatePurchaseButton();
        
        isExpand = true;
        // For each of types 1 to 4 the inner loop runs NUMBER_CITY + 1 times: index 0 creates that
        // type's header prefab, higher indices create generic priced items. With NUMBER_CITY = 4
        // this adds 4 × 5 = 20 children.
        for (int typeID = 1; typeID <= 4; typeID++)
        {
            for (int idx = 0; idx <= GamePublic.NUMBER_CITY; idx++)
            {
                GameObject gObject;
                if (idx == 0)
                {
                    gObject = Instantiate(Resources.Load("Prefab/ShopItem/ShopItem" + typeID), Vector3.one, Quaternion.identity) as GameObject;
                }
                else
                {
                    gObject = Instantiate(Resources.Load("Prefab/ShopItem/ShopItem"), Vector3.one, Quaternion.identity) as GameObject;
                }
                // Parenting first and then resetting local scale and position puts each item at
                // the grid's origin for Reposition to lay out.
                gObject.transform.parent = gridItem.transform;
                gObject.transform.localScale = Vector3.one;
                gObject.transform.localPosition = Vector3.zero;
                gObject.SetActive(true);
                // Only priced items get ids, a price and a click handler; header items are never
                // selectable.
                if (idx > 0)
                {
                    ShopItemManager shopItemManager = gObject.GetComponent<ShopItemManager>();
                    shopItemManager.cityID = "" + idx;
                    shopItemManager.typeID = "" + typeID;
                    // Types 1 and 3 cost coins, types 2 and 4 gems. The price string is a
                    // one-letter currency prefix then the amount, so index 2 of type 1 gets
                    // "c1000"; selectItem and onPurchaseItemSelect split it back with Substring.
                    if (typeID == 1 || typeID == 3)
                    {
                        switch (idx)
                        {
                            case 1:
                                shopItemManager.price = "c" + 500;
                                shopItemManager.priceString = "500 coins";
                                break;
                            case 2:
                                shopItemManager.price = "c" + 1000;
                                shopItemManager.priceString = "1000 coins";
                                break;
                            case 3:
                                shopItemManager.price = "c" + 2000;
                                shopItemManager.priceString = "2000 coins";
                                break;
                            case 4:
                                shopItemManager.price = "c" + 5000;
                                shopItemManager.priceString = "5000 coins";
                                break;
                        }
                    }
                    else
                    {
                        switch (idx)
                        {
                            case 1:
                                shopItemManager.price = "g" + 5;
                                shopItemManager.priceString = "5 gems";
                                break;
                            case 2:
                                shopItemManager.price = "g" + 10;
                                shopItemManager.priceString = "10 gems";
                                break;
                            case 3:
                                shopItemManager.price = "g" + 20;
                                shopItemManager.priceString = "20 gems";
                                break;
                            case 4:
                                shopItemManager.price = "g" + 50;
                                shopItemManager.priceString = "50 gems";
                                break;
                        }
                    }
                    UIButton btn = gObject.GetComponent<UIButton>();
                    // selectItem takes no arguments and reads UIButton.current to learn which item
                    // was clicked.
                    EventDelegate.Add(btn.onClick, selectItem);
                }
            }
        }
        gridItem.Reposition();
    }

    /// <summary>
    /// Either currency alone is enough: with 300 coins and 6 gems, a check against 500 coins or 5
    /// gems passes on the gem side.
    /// </summary>
    bool isEnoughMoney(int minCoin, int minGem)
    {
        if (GamePublic.getCoins() >= minCoin ||
                GamePublic.getGems() >= minGem)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses the same tiers as the shop items: levels 1 to 4 map to 500/5, 1000/10, 2000/20 and
    /// 5000/50. Any other level leaves the button texture and cannotBuyNotSelected unchanged.
    /// </summary>
    void updatePurchaseButton()
    {
        // Clearing the selection sends a purchase click made before any item click to the
        // cannotBuyNotSelected path.
        isSelected = false;
        switch (GamePublic.CURRENTLY_LEVEL)
        {
            case 1:
                if (isEnoughMoney(500, 5))
                {
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
                    cannotBuyNotSelected = false;
                }
                else
                {
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOff) as Texture;
                    cannotBuyNotSelected = true;
                }
                break;
            case 2:
                if (isEnoughMoney(1000, 10))
                {
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
                    cannotBuyNotSelected = false;
                }
                else
                {
                    btnPurchase.mainTexture = Resources.Load("WorldScene/" + btnPurchaseOff) as Texture;
                    cannotBuyNotSelected = true;
                }
                break;
            case 3:
                if (isEnoughMoney(2000, 20))
                {
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
                    cannotBuyNotSelected = false;
                }
                else
                {
                    btnPurchase.mainTexture = Resources.Load("WorldScene/" + btnPurchaseOff) as Texture;
                    cannotBuyNotSelected = true;
                }
                break;
            case 4:
                if (isEnoughMoney(5000, 50))
                {
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
                    cannotBuyNotSelected = false;
                }
                else
                {
                    btnPurchase.mainTexture = Resources.Load("WorldScene/" + btnPurchaseOff) as Texture;
                    cannotBuyNotSelected = true;
                }
                break;
        }
    }

    /// <summary>
    /// Same either-currency test as isEnoughMoney, but it also sets the purchase button texture to
    /// match the result.
    /// </summary>
    public bool compareValue(int minCoin, int minGem)
    {
        if (GamePublic.getCoins() >= minCoin || GamePublic.getGems() >= minGem)
        {
            btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
            return true;
        }
        else
        {
            btnPurchase.mainTexture = Resources.Load("WorldScene/" + btnPurchaseOff) as Texture;
            return false;
        }
    }

    public void selectItem()
    {
        // The flag is set even when the clicked item's isSelectItem is false; the labels and
        // button are then left as they were.
        isSelected = true;
        // UIButton.current is set by NGUI only while a click is being dispatched, which is when
        // this handler runs.
        UIButton button = UIButton.current;
        ShopItemManager shopItemManager = button.gameObject.GetComponent<ShopItemManager>();
        if (shopItemManager.isSelectItem)
        {
            // The labels are found by name among this panel's direct children, so those child
            // names must stay as they are.
            UILabel titleLabel = gameObject.transform.FindChild("titleLabel").gameObject.GetComponent<UILabel>();
            UILabel desLabel = gameObject.transform.FindChild("desLabel").gameObject.GetComponent<UILabel>();
            UILabel priceLabel = gameObject.transform.FindChild("priceLabel").gameObject.GetComponent<UILabel>();
            string aDes = string.Empty;
            switch (shopItemManager.typeID)
            {
                case "1":
                    aDes = "Increase profit by 10%";
                    break;
                case "2":
                    aDes = "Add 2 secs to customer's patience";
                    break;
                case "3":
                    aDes = "Return 20% of ingredient cost";
                    break;
                case "4":
                    aDes = "Increase customer frequency by 10%";
                    break;
                case "5":
                    aDes = "Return 20% of ingredient cost";
                    break;
            }
            desLabel.text = aDes;
            // Saved for onPurchaseItemSelect, which shows it in the confirmation popup.
            namePowerUp = aDes;
            titleLabel.text = "Level " + shopItemManager.cityID;
            priceLabel.text = shopItemManager.priceString;
            // Strips the one-letter currency prefix, so "g20" gives 20; int.Parse throws if the
            // rest is not a number.
            int price = int.Parse(shopItemManager.price.Substring(1, shopItemManager.price.Length - 1));
            Debug.Log("Price nay......." + price);
            // Types 1 and 3 are checked against coins and the rest against gems, matching the
            // prefixes set in Start.
            if (int.Parse(shopItemManager.typeID) == 1 || int.Parse(shopItemManager.typeID) == 3)
            {
                if (GamePublic.getCoins() >= price)
                {
                    Debug.Log("POWER PANELLLLLLLLLLL:Mua dc");
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
                }
                else
                {
                    btnPurchase.mainTexture = Resources.Load("WorldScene/" + btnPurchaseOff) as Texture;
                }
            }
            else
            {
                if (GamePublic.getGems() >= price)
                {
                    Debug.Log("POWER PANELLLLLLLLLLL:Mua dc");
                    btnPurchase.mainTexture = Resources.Load("ComeBack/" + btnPurchaseOn) as Texture;
                }
                else
                {
                    Debug.Log("POWER PANELLLLLLLLLLL:ko Mua dc");
                    btnPurchase.mainTexture = Resources.Load("WorldScene/" + btnPurchaseOff) as Texture;
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void onClickPlayButton()
    {

        AudioClip aClip = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(aClip);

        // Starts play in the current city, then removes this panel.
        sceneCtrller.startPlay(GamePublic.current_city);
        Destroy(this.gameObject);
    }

    public void onPurchaseItemSelect()
    {
        // The analytics event is sent on every purchase click, before checking whether anything is
        // selected.
        string eventName = "Purchase Shop";
        Dictionary<string, object> customEventProperties = new Dictionary<string, object>()
        {
            { "potions", 1 }
        };
        UnityEngine.Cloud.Analytics.UnityAnalytics.CustomEvent(eventName, customEventProperties);

        AudioClip aClip = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound(aClip);
		 Debug.Log("on purchase Item:");
        if (isSelected)
        {
            // The first tagged object whose ShopItemManager has isSelectItem set is stored in
            // GamePublic.shopItemManager and handled; the break in either currency branch ends the
            // scan there.
            GameObject[] goPowerItemSelect = GameObject.FindGameObjectsWithTag("PowerPanelItem");
            foreach (GameObject go in goPowerItemSelect)
            {
                ShopItemManager shopItemManager = go.GetComponent<ShopItemManager>();
                if (shopItemManager)
                {
                    if (shopItemManager.isSelectItem)
                    {
                        GamePublic.shopItemManager = shopItemManager;
                        // The first character picks the currency: "c" for coins, anything else
                        // goes to the gem branch.
                        string typePrice = shopItemManager.price.Substring(0, 1);
                        int price = int.Parse(shopItemManager.price.Substring(1, shopItemManager.price.Length - 1));
                        if (typePrice == "c")
                        {
                            // With enough coins the confirmation popup opens only if canBuy() is
                            // false, and without enough the coin panel opens under the same
                            // condition. The last popup argument is true here and false in the gem
                            // branch.
                            if (GamePublic.getCoins() >= price)
                            {
                            	
								if (!shopItemManager.canBuy()){
									GamePublic.showConfirmtionPopup(namePowerUp, price.ToString(), true);
								}

                            }
                            else
                            {
								if (!shopItemManager.canBuy()){
                                	GamePublic.openCoinPanel();
								}
                            }
                            break;
                        }
                        else
                        {
                            if (GamePublic.getGems() >= price)
                            {
								if (!shopItemManager.canBuy()){
                                	GamePublic.showConfirmtionPopup(namePowerUp, price.ToString(), false);
								}
								else
								{
                        			// This already-bought message appears only in the gem branch;
                        			// the coin branch does nothing when canBuy() is true.
                        			DialogManager.Instance.ShowSubmitDialog("You already bought this item."
                            		, (result) => {});
								}
                            }
                            else
                            {
								if (!shopItemManager.canBuy()){
                                	GamePublic.openGemPanel();
								}
                            }

                            break;
                        }
                    }
                }
            }
        }
        else if (cannotBuyNotSelected == true)
        {
            // Reached when nothing is selected and updatePurchaseButton found the current level's
            // tier unaffordable.
            GamePublic.openCoinPanel();
        }
    }

    public void toggleDialog()
    {
        AudioClip aClip = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound(aClip);
		
        // Fading out clears isExpand first so onFinishAnimation destroys the panel; fading in
        // activates the object before tweening and sets isExpand so the finish callback keeps it.
        if (isExpand)
        {
            isExpand = false;
            // Begin starts a 0.5 second tween; from and to are then set so the fade runs from
            // opaque to transparent.
            TweenAlpha twAlpha = TweenAlpha.Begin(gameObject, 0.5f, 1);
            twAlpha.from = 1;
            twAlpha.to = 0;
            twAlpha.AddOnFinished(onFinishAnimation);
        }
        else
        {
            gameObject.SetActive(true);
            TweenAlpha twAlpha = TweenAlpha.Begin(gameObject, 0.5f, 1);
            twAlpha.from = 0;
            twAlpha.to = 1;
            twAlpha.AddOnFinished(onFinishAnimation);
            isExpand = true;
        }
    }

    /// <summary>
    /// Called when a fade finishes: it destroys the panel after a fade-out and leaves it in place
    /// after a fade-in.
    /// </summary>
    void onFinishAnimation()
    {
        if (isExpand)
        {

        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
