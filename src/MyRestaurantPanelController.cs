/*
 * Runs a shop panel where the player browses ten variants of one restaurant furnishing category,
 * previews one on a large texture, buys it with coins and keeps a choice before play.
 * showGridItems rebuilds the grid from prefab instances, gives each one an image name and a price,
 * and points the preview at a saved item or a default texture. selectItem,
 * checkPurchaseButtonState and PurchaseItemSelect find items by the RestaurantItem tag and compare
 * them with the preview texture's name, so that texture also records which item is current. A
 * purchase goes OnPurchaseItemSelect, then YesConfimPurchase, then PurchaseItemSelect, and coins
 * are taken only when the player has enough. Update rewrites the confirmation text every frame,
 * and onClickPlayButton saves the chosen bought items, may start play, and destroys the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyRestaurantPanelController : MonoBehaviour
{

    /// <summary>
    /// True while the panel is shown; toggleDialog clears it before fading out, and
    /// onFinishAnimation destroys the panel only when it is false.
    /// </summary>
    public bool isExpand;
    public UIGrid gridItem;
    /// <summary>
    /// Large preview of the current item; its mainTexture name is matched against each item's
    /// imageName, so it must hold a texture before checkPurchaseButtonState, showGridItems' Select
    /// checks or PurchaseItemSelect run.
    /// </summary>
    public UITexture restaurantItem;
    public UILabel labelItem;
    public GameObject purchaseButton;
    public GameObject confimPurchase;
    public GameObject playButton;
    public WorldSceneController sceneCtrller;
    /// <summary>
    /// Resources subfolder put before every texture path here, e.g. folder "Tables" and image "p3"
    /// load "Tables/p3".
    /// </summary>
    public string resourceFolderName;
    public GameObject textPurchase;
    /// <summary>
    /// Only read by Update for the confirmation text; an empty value is replaced with "Table"
    /// there.
    /// </summary>
    public string catolory;

    void Start()
    {
        // Marks the category button named "TableButton" as selected so the panel opens on that
        // category; the loop stops at the first match.
        foreach (GameObject b in GameObject.FindGameObjectsWithTag("CatoloryButton"))
        {
            if (b.name == "TableButton")
            {
                CatoloryButtonManager obj = b.GetComponent<CatoloryButtonManager>();
                obj.isSelectButton = true;
                obj.checkState();
                break;
            }
        }
        isExpand = true;
        checkPurchaseButtonState();
        //kiểm tra nếu là màn hình end game thì cho play button xuất hiện
        if (transform.parent.name == "GameOverPrefab(Clone)" || transform.parent.name == "GameWrong(Clone)")
        {
            playButton.SetActive(true);
        }
    }
    /// <summary>
    /// Calls Select on the first tagged item whose imageName equals the preview texture name; if
    /// none matches, nothing is selected.
    /// </summary>
    public void checkPurchaseButtonState()
    {
        
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem")) {
            MyRestaurantItems rest = a.GetComponent<MyRestaurantItems>();
            if (rest.imageName == restaurantItem.mainTexture.name)
            {
                rest.Select();
                break;
            }
        }
        
    }
    /// <summary>
    /// Clears the grid and fills it with ten new items for one category, setting each item's image
    /// name, price and thumbnail, then lays them out and wires their clicks to selectItem.
    /// </summary>
    public void showGridItems(string itemName)
    {
        ArrayList arrCollection = new ArrayList();
        // Old children are destroyed first so repeated calls replace the grid instead of adding to
        // it.
        IList gameObjectList = gridItem.GetChildList();
        foreach (Transform item in gameObjectList)
        {
            NGUITools.Destroy(item.gameObject);
        }
        if (arrCollection.Count == 0)
        {
            // The counter i, from 1 to 10, ends each item's key, e.g. i = 3 for Plate reads the
            // key ending "?tag=imagePlate3".
            for (int i = 1; i <= 10; i++)
            {
                // Spawned at Vector3.one, then reparented and reset to the grid origin further
                // down.
                GameObject rest = Instantiate(Resources.Load("Prefab/RestaurantItem/MyRest"), Vector3.one, Quaternion.identity) as GameObject;
                arrCollection.Add(rest);
                MyRestaurantItems restScript = rest.GetComponent<MyRestaurantItems>();
                // Back-reference from the item to this panel.
                restScript.mrpc = this;

                // For a name matching no case, imageName and price keep the prefab's values and
                // the preview texture is not changed.
                switch (itemName)
                {
                    case "Table":
                        // Table keys include the city, e.g. city 2 and i = 4 give the key ending
                        // "?tag=lvl2_imageTable4"; the other categories use keys without a city.
                        restScript.imageName = ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=lvl" + GamePublic.current_city + "_imageTable" + i);
                        // Table prices use Contains rather than equality, which fits the
                        // city-prefixed names such as the lvl<city>_tb1 default: a name containing
                        // "tb6" costs 300, one containing "tb8" costs 200, anything else 100.
                        if (restScript.imageName.Contains("tb2") || restScript.imageName.Contains("tb8"))
                        {
                            restScript.price = 200;
                        }
                        else if (restScript.imageName.Contains("tb6") || restScript.imageName.Contains("tb9"))
                        {
                            restScript.price = 300;
                        }
                        else
                        {
                            restScript.price = 100;
                        }

                        Debug.Log(GamePublic.sceneObjectFile + "?tag=newest" + itemName + "_lvl" + GamePublic.current_city);
                        // This runs on every pass of the loop, so the preview is set ten times to
                        // the same texture: the saved newest Table for this city if one exists,
                        // otherwise the city's tb1 texture.
                        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=newest" + itemName + "_lvl" + GamePublic.current_city))
                        {
                            Debug.Log("exist bought item" + itemName);
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=newest" + itemName+"_lvl"+GamePublic.current_city));
                        }
                        else
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName+"/lvl"+GamePublic.current_city+"_tb1");
                        }
                        // Selecting the item that matches the preview makes the saved or default
                        // item appear chosen when the grid opens.
                        if (restScript.imageName == restaurantItem.mainTexture.name)
                        {
                            restScript.Select();
                        }
                        break;
                    case "SmallTable":
                        restScript.imageName = ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=imageSmallTable" + i);
                        // Exact name match here, e.g. "st5" costs 200, "st9" costs 300, "st4"
                        // costs 100.
                        if (restScript.imageName == "st3" || restScript.imageName == "st5" || restScript.imageName == "st7")
                        {
                            restScript.price = 200;
                        }
                        else if (restScript.imageName == "st6" || restScript.imageName == "st9")
                        {
                            restScript.price = 300;
                        }
                        else
                        {
                            restScript.price = 100;
                        }

                        // Unlike Table, this newest key has no city, so one saved SmallTable
                        // applies to every city.
                        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=newest" + itemName))
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=newest" + itemName));
                        }
                        else
                        {
                            // With nothing saved, the preview falls back to st1; Plate, SmallBowl
                            // and LargerBowl fall back to p1, sb1 and lb1 in the same way.
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/st1");
                        }
                        if (restScript.imageName == restaurantItem.mainTexture.name)
                        {
                            restScript.Select();
                        }
                        break;
                    case "Plate":
                        restScript.imageName = ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=imagePlate" + i);
                        // Plate has only two tiers: these four names cost 200 and every other name
                        // costs 100.
                        if (restScript.imageName == "p2" || restScript.imageName == "p6" || restScript.imageName == "p7" || restScript.imageName == "p9")
                        {
                            restScript.price = 200;
                        }
                        else
                        {
                            restScript.price = 100;
                        }

                        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=newest" + itemName))
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=newest" + itemName));
                        }
                        else
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/p1");
                        }

                        if (restScript.imageName == restaurantItem.mainTexture.name)
                        {
                            restScript.Select();
                        }
                        break;
                    case "SmallBowl":
                        restScript.imageName = ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=imageSmallBowl" + i);
                        // Here "sb10" alone costs 300; sb3, sb4 and sb9 cost 200.
                        if (restScript.imageName == "sb3" || restScript.imageName == "sb4" || restScript.imageName == "sb9")
                        {
                            restScript.price = 200;
                        }
                        else if (restScript.imageName == "sb10")
                        {
                            restScript.price = 300;
                        }
                        else
                        {
                            restScript.price = 100;
                        }

                        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=newest" + itemName))
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=newest" + itemName));
                        }
                        else
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/sb1");
                        }

                        if (restScript.imageName == restaurantItem.mainTexture.name)
                        {
                            restScript.Select();
                        }
                        break;
                    case "LargerBowl":
                        restScript.imageName = ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=imageLargerBowl" + i);
                        // Here "lb5" alone costs 300; lb3, lb9 and lb10 cost 200.
                        if (restScript.imageName == "lb3" || restScript.imageName == "lb9" || restScript.imageName == "lb10")
                        {
                            restScript.price = 200;
                        }
                        else if (restScript.imageName == "lb5")
                        {
                            restScript.price = 300;
                        }
                        else
                        {
                            restScript.price = 100;
                        }


                        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=newest" + itemName))
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + ES2.Load<string>(GamePublic.sceneObjectFile + "?tag=newest" + itemName));
                        }
                        else
                        {
                            restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/lb1");
                        }

                        if (restScript.imageName == restaurantItem.mainTexture.name)
                        {
                            restScript.Select();
                        }
                        break;
                }
                // The prefab needs children "Item" and "Price/Label"; Transform.Find returns null
                // for a missing child and the next member access throws.
                rest.transform.Find("Item").GetComponent<UITexture>().mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + restScript.imageName);
                rest.transform.Find("Price").FindChild("Label").GetComponent<UILabel>().text = restScript.price.ToString();//  Want to access the inner label object name
            }

        }

        // Heading shows the category in capitals, e.g. "Plate" becomes "PLATE".
        labelItem.text = itemName.ToUpper();
        foreach (GameObject itemObject in arrCollection)
        {
            // Scale and position are reset after reparenting so the grid decides each item's
            // place.
            itemObject.transform.parent = gridItem.transform;
            itemObject.transform.localScale = Vector3.one;
            itemObject.transform.localPosition = Vector3.zero;
            itemObject.SetActive(true);
            UIButton button = itemObject.GetComponent<UIButton>();
            // Each new instance gets selectItem on its click list once; old instances were
            // destroyed above, so their handlers go with them.
            EventDelegate.Add(button.onClick, selectItem);
        }
        // Lays out now, and repositionNow asks NGUI to lay out again on the grid's next update.
        gridItem.Reposition();
        gridItem.repositionNow = true;
    }
    //Đại diện cho việc chọn item trong grid item
    public void selectItem()
    {
        // Shows the first selected item on the preview and shows the purchase button only if that
        // item is not yet bought; with no selected item nothing changes.
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem"))
        {
            MyRestaurantItems rest = a.GetComponent<MyRestaurantItems>();
            if (rest.isSelected == true)
            {
                restaurantItem.mainTexture = Resources.Load<Texture>(resourceFolderName + "/" + rest.imageName);
                if (rest.isBought == true)
                {
                    purchaseButton.SetActive(false);
                }
                else
                {
                    purchaseButton.SetActive(true);
                }
                break;
            }
        }
    }
    void Update()
    {
        // Every frame, the price of the first selected item is copied; 0, from no selection or a
        // zero price, becomes 100, e.g. a selected "sb10" shows 300 and no selection shows 100.
        int currentPrice = 0;
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem"))
        {
            MyRestaurantItems rest = a.GetComponent<MyRestaurantItems>();
            if (rest.isSelected == true)
            {
                currentPrice = rest.price;
                break;
            }
        }
        if (currentPrice == 0) {
            currentPrice = 100;
        }
        if (catolory == string.Empty) {
            catolory = "Table";
        }
        // Confirmation text such as "Would you like to buy Plate for 200 coins ?".
        textPurchase.GetComponent<UILabel>().text = "Would you like to buy " + catolory + " for " + currentPrice + " coins ?";
    }
    /// <summary>
    /// Only opens the confirmation dialog; no coins move until YesConfimPurchase.
    /// </summary>
    public void OnPurchaseItemSelect()
    {
        AudioClip myFx = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(myFx);
        confimPurchase.SetActive(true);
    }
    public void YesConfimPurchase()
    {
        AudioClip myFx = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(myFx);
        // The dialog is closed before PurchaseItemSelect, so it stays closed even when the
        // not-enough-coins popup opens.
        confimPurchase.SetActive(false);
        PurchaseItemSelect();
    }
    public void NoConfimPurchase()
    {
        AudioClip myFx = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(myFx);
        confimPurchase.SetActive(false);
    }
    //Chức năng purchase
    public void PurchaseItemSelect()
    {
        Debug.Log("purchase Item Select");

        // Items are matched by the preview texture name, not by isSelected, so the item shown on
        // the preview is the one bought.
        foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem"))
        {
            MyRestaurantItems rest = a.GetComponent<MyRestaurantItems>();
            //Kiểm tra đã chọn item hading hóa đó hay chưa
            if (rest && rest.imageName == restaurantItem.mainTexture.name)
            {
                GameObject priceItem = rest.transform.Find("Price").gameObject;
                //Nếu là item bought thì bỏ qua
                if (priceItem.activeSelf)
                {
                    int currentPrice = rest.price;
                    // e.g. 250 coins and price 200 leave 50 coins after addCoins(-200); with 150
                    // coins the popup opens and nothing changes.
                    if (GamePublic.getCoins() >= currentPrice)
                    {
                        AudioClip myFx = Resources.Load("Sound/coin_purchase_upgrade", typeof(AudioClip)) as AudioClip;
                        NGUITools.PlaySound(myFx);
                        //Trừ coins theo giá item
                        GamePublic.addCoins(-currentPrice);
                        //cập nhật lại trạng thái cho item (is bought = true)
                        rest.buyItem();
                        //cho nút Purchase ẩn đi.
                        purchaseButton.SetActive(false);

                    }
                    else
                    {
                        // The popup is parented under "UI Root/Camera/Panel"; GameObject.Find
                        // returns null if that path is absent.
                        GameObject resultDialog = Instantiate(Resources.Load("Prefab/PopupOverCoins"), Vector3.zero, Quaternion.identity) as GameObject;
                        GameObject panel = GameObject.Find("UI Root/Camera/Panel");
                        resultDialog.transform.parent = panel.transform;

                        resultDialog.SetActive(true);
                        resultDialog.transform.localScale = Vector3.one;
                        resultDialog.transform.localPosition = Vector3.zero;
                    }
                }
            }
        }
    }
    public void onClickPlayButton()
    {
        // In the lobby or paused state the choice is only saved; in any other state it is saved
        // and play starts for the current city.
        if (GamePublic.currentState == GamePublic.GameState.LobbyScene || GamePublic.currentState == GamePublic.GameState.GamePause)
        {
            foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem"))
            {
                MyRestaurantItems rest = a.GetComponent<MyRestaurantItems>();
                // Only items both selected and bought are saved, so a previewed but unbought item
                // is not kept.
                if (rest && rest.isSelected && rest.isBought)
                {
                    rest.saveNewestItem();
                }
            }
        }
        else
        {
            foreach (GameObject a in GameObject.FindGameObjectsWithTag("RestaurantItem"))
            {
                MyRestaurantItems rest = a.GetComponent<MyRestaurantItems>();
                if (rest && rest.isSelected && rest.isBought)
                {
                    rest.saveNewestItem();
                }
            }

            sceneCtrller.startPlay(GamePublic.current_city);
        }
        AudioClip myFx = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(myFx);

        // The panel destroys itself after either branch.
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Fades the panel out or in over half a second; TweenAlpha.Begin's target of 1 is replaced by
    /// the from and to values set next.
    /// </summary>
    public void toggleDialog()
    {
        AudioClip myFx = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(myFx);
        if (isExpand)
        {

            // Cleared before the fade so onFinishAnimation sees false and destroys the panel when
            // the fade ends.
            isExpand = false;
            TweenAlpha tw = TweenAlpha.Begin(this.gameObject, 0.5f, 1);
            tw.from = 1f;
            tw.to = 0f;
            tw.AddOnFinished(onFinishAnimation);
        }
        else
        {
            // Reactivates the panel before fading it back to full alpha.
            this.gameObject.SetActive(true);
            TweenAlpha tw = TweenAlpha.Begin(this.gameObject, 0.5f, 1);
            tw.from = 0f;
            tw.to = 1f;
            tw.AddOnFinished(onFinishAnimation);
            isExpand = true;
        }
    }
    void onFinishAnimation()
    {

        // After a fade-in nothing happens; only a finished fade-out destroys the panel.
        if (isExpand)
        {

        }
        else
        {
            Destroy(gameObject);
        }
    }
}
