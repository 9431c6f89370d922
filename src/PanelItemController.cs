/*
 * Slides a dock panel between a closed and an open local Y position with NGUI tweens, and lets
 * taps on its dock items buy them while it is open. Start disables dock children whose tag is not
 * among the level's active drinks. toggleDialog opens or closes the panel only while the game is
 * running, and during help only at help step 10, which it then advances. Update turns the first
 * two dock items' ItemManager off during help and closes the panel on game over. EasyTouch taps
 * are subscribed in OnEnable and removed again in OnDisable or OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelItemController : MonoBehaviour
{
    public GameObject thisPanel;
    /// <summary>
    /// Open state of the panel; toggleDialog reads it to pick a direction, and taps buy only while
    /// it is true.
    /// </summary>
    public bool isExpand;
    private float startY;
    private float endY;
    public GameObject[] DockItem;
    public GameObject BigDockItem;
    public PlayGameController playGameController;

    // Use this for initialization
    void Start()
    {
        playGameController = GameObject.Find("PlayGameController").GetComponent<PlayGameController>();
        // startY is the closed position and endY the open one, both local Y values of thisPanel.
        startY = -628f;
        endY = -269.4f;
        isExpand = false;
        List<string> drinkInLevel = GamePublic.activeDrinkInLevel();

        foreach (Transform child in transform)
        {
            // Children are matched by name prefix, and their tag is compared with the level's
            // active drink names.
            if (child.gameObject.name.StartsWith("DockItem") && !drinkInLevel.Contains(child.gameObject.tag))
            {
                ItemManager manager = child.gameObject.GetComponent<ItemManager>();
                manager.setDisableItem();
            }
        }
    }

    public void hiddenDialog2()
    {
        // Unlike hiddenDialog, this close is ignored while help is running.
        if (PlayGameController.isHelp)
            return;

        isExpand = false;
        // The tween starts from the current position, so a panel caught mid-slide continues from
        // where it is.
        TweenPosition tweenPos = TweenPosition.Begin(thisPanel, 0.3f, thisPanel.transform.localPosition);
        tweenPos.to = new Vector3(thisPanel.transform.localPosition.x, startY, 0);
        tweenPos.AddOnFinished(onFinishAnimation);
    }

    public void hiddenDialog()
    {
        isExpand = false;
        TweenPosition tweenPos = TweenPosition.Begin(thisPanel, 0.3f, thisPanel.transform.localPosition);
        tweenPos.to = new Vector3(thisPanel.transform.localPosition.x, startY, 0);
        tweenPos.AddOnFinished(onFinishAnimation);
    }

    public void toggleDialog()
    {
        PlayGameController pgc = GameObject.Find("PlayGameController").GetComponent<PlayGameController>();
        // Outside help any call may toggle; during help only step 10 of the sequence may.
        if ((PlayGameController.isHelp && pgc.helpb == 10) || (PlayGameController.isHelp == false))
        {
            if (GamePublic.currentState == GamePublic.GameState.GameRunning)
            {
                if (isExpand)
                {
                    isExpand = false;
                    TweenPosition tweenPos = TweenPosition.Begin(thisPanel, 0.3f, thisPanel.transform.localPosition);
                    tweenPos.to = new Vector3(thisPanel.transform.localPosition.x, startY, 0);
                    tweenPos.AddOnFinished(onFinishAnimation);
                }
                else
                {
                    isExpand = true;
                    TweenPosition tweenPos = TweenPosition.Begin(thisPanel, 0.3f, thisPanel.transform.localPosition);
                    tweenPos.AddOnFinished(onFinishAnimation);
                    tweenPos.to = new Vector3(thisPanel.transform.localPosition.x, endY, 0);
                    // Opening the panel at help step 10 moves the help sequence on.
                    if (pgc.helpb == 10)
                    {
                        pgc.nextHelp();
                    }
                }
            }
        }
    }

    void onFinishAnimation()
    {
    }

    void Update()
    {

        // Re-applied every frame, so the enabled flags follow the help state as it changes.
        if (PlayGameController.isHelp)
        {
            DockItem[0].GetComponent<ItemManager>().enabled = false;
            DockItem[1].GetComponent<ItemManager>().enabled = false;
        }
        else
        {
            DockItem[0].GetComponent<ItemManager>().enabled = true;
            DockItem[1].GetComponent<ItemManager>().enabled = true;
        }

        // Each frame in GameOver the panel is sent back towards its closed position.
        if (GamePublic.currentState == GamePublic.GameState.GameOver)
        {
            hiddenDialog();
        }
    }

    // Subscribe to events
    void OnEnable()
    {
        EasyTouch.On_SimpleTap += On_SimpleTap;
    }

    // Unsubscribe
    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    // Unsubscribe
    void UnsubscribeEvent()
    {
        EasyTouch.On_SimpleTap -= On_SimpleTap;
    }

    void On_SimpleTap(Gesture gesture)
    {
        if (PlayGameController.isHelp)
        {
            // If finger is inside rect...
            if (gesture.IsInRect(NGUIObjectToRect(DockItem[2]), false))
            {
                ItemManager manager = DockItem[2].GetComponent<ItemManager>();
                if (isExpand)
                {
                    AudioClip drinkPour = Resources.Load("Sound/drink_pour", typeof(AudioClip)) as AudioClip;
                    NGUITools.PlaySound(drinkPour);
                    manager.BuyItem();
                    // Each bought item advances the help sequence except at step 12.
                    if (playGameController.helpb != 12)
                    {
                        playGameController.nextHelp();
                    }
                }
            }
        }
        else
        {
            // Every dock item whose rectangle contains the tap is bought, so overlapping
            // rectangles buy more than one.
            foreach (GameObject g in DockItem)
            {
                // If finger is inside rect...
                if (gesture.IsInRect(NGUIObjectToRect(g), false))
                {
                    ItemManager manager = g.GetComponent<ItemManager>();
                    if (isExpand)
                    {
                        AudioClip drinkPour = Resources.Load("Sound/drink_pour", typeof(AudioClip)) as AudioClip;
                        NGUITools.PlaySound(drinkPour);
                        manager.BuyItem();
                    }
                }
            }        
        }
    }

    /// <summary>
    /// Projects the widget's world bounds to screen space with the camera that draws its layer,
    /// taking min and max as opposite corners; for example min (100,50) and max (180,130) give
    /// Rect(100,50,80,80).
    /// </summary>
    Rect NGUIObjectToRect(GameObject go)
    {
        // First we need find the camera that draw this object.                 
        Camera cam = NGUITools.FindCameraForLayer(go.layer);

        // Method 1 : non rotated UIWidget
        Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(go.transform);
        Vector3 min = cam.WorldToScreenPoint(b.min);
        Vector3 max = cam.WorldToScreenPoint(b.max);
       
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }
}
