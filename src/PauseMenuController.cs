/*
 * Runs a pause and bonus-offer menu. Opening it pauses play, shows a full-screen ad and writes the
 * coinSr and gemSr amounts into the message label. Each button either loads another scene or
 * closes the menu by destroying its own GameObject. Reward buttons add currency first and then
 * save a true flag under a tag on the sceneObjectFile path.
 */
using UnityEngine;

/// <summary>
/// Start pauses play. CloseMenuItem, CloseMenuItem123 and the share button gotoURLRating123 set the
/// state back to GameRunning; every other exit leaves it at GamePause.
/// </summary>
public class PauseMenuController : MonoBehaviour {
    public UILabel MsgLabel;
    void Start() {
        GamePublic. currentState = GamePublic.GameState.GamePause;
        GamePublic.showRandomFullScreenAds ();
        // The label is optional; if it is unassigned, Start only pauses and shows the ad.
        if (MsgLabel) {
            // {0} and {1} are filled with coinSr and gemSr, the same amounts that gotoURLRating123
            // and CloseMenuItem123 add.
            MsgLabel.text = string.Format("As a Sorry for the mistake in our last update we would like to make it up to you with a Free Bonus of {0} Coins and {1} Gems. This offer is only Good till Feb. 15th. Click the share button if you would like your friends to be able to take advantage of the offer as well.", GamePublic.coinSr, GamePublic.gemSr);
        }
    }

    void Update() {

    }

    public void onRestart() {
        Application.LoadLevel("GamePlay");
    }

    public void gotoGameMenu1() {
        // Adds a fixed 500 coins and 5 gems before loading WorldScene; gotoGameMenu loads the same
        // scene with no reward.
        GamePublic.addCoins (500);
        GamePublic.addGems (5);
        Application.LoadLevel("WorldScene");
    }
    public void gotoGameMenu() {
        Application.LoadLevel("WorldScene");
    }

    public void closeMenuRate() {
        // Closes the menu with no click sound and saves nothing.
        Destroy(this.gameObject);
    }

    public void CloseMenuItem() {

        // The click clip is loaded from its Resources path on every call rather than cached.
        AudioClip clickSound = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
        NGUITools.PlaySound(clickSound);

        GamePublic.currentState = GamePublic.GameState.GameRunning;
        Destroy(this.gameObject);
    }
    public void gotoURLRating() {
		ES2.Save (true, GamePublic.sceneObjectFile+"?tag=isRating");
        Application.OpenURL(GamePublic.gameurl);
        Destroy(this.gameObject);
    }

    public void gotoURLRatingDoneTraining() {
        // Adds 2000 coins and 10 gems and records the isRatingDoneTraining tag; unlike
        // gotoURLRating, it opens no URL.
        GamePublic.addCoins(2000);
        GamePublic.addGems (10);
        ES2.Save (true, GamePublic.sceneObjectFile+"?tag=isRatingDoneTraining");
        Destroy(this.gameObject);
    }

    public void gotoURLRating123()
    {
        GamePublic.addCoins(GamePublic.coinSr);
        GamePublic.addGems (GamePublic.gemSr);
        // CloseMenuItem123 uses the same isRating1 tag and grants the same coinSr coins and gemSr gems,
        // so either button marks this offer as claimed.
        ES2.Save (true, GamePublic.sceneObjectFile+"?tag=isRating1");
        // The rewards and flag are already stored before the share call, which is the only step
        // not in CloseMenuItem123.
        GamePublic.shareFB();
        GamePublic.currentState = GamePublic.GameState.GameRunning;
        Destroy(this.gameObject);
    }

    public void CloseMenuItem123()
    {
        GamePublic.addCoins(GamePublic.coinSr);
        GamePublic.addGems(GamePublic.gemSr);
        ES2.Save(true, GamePublic.sceneObjectFile + "?tag=isRating1");
        GamePublic.currentState = GamePublic.GameState.GameRunning;
        Destroy(this.gameObject);
    }
}
