/*
 * Fills three save-slot cards from ES2 data, showing coins, gems, stars and the latest chapter for
 * each slot. A slot shows dashes when its Profile key is absent. selectProfile stores the chosen
 * slot index, marks the Profile key for the GamePublic.selectProfile suffix as saved, and loads
 * the menu.
 */
using UnityEngine;

public class ProfileController : MonoBehaviour {

	public GameObject [] profiles;

	// Update is called once per frame
	void Update () {

	}

	void Start(){
		if (profiles != null) {
			string str = string.Empty;
			// The loop indexes 0 to 2, so profiles needs at least three entries.
			for (int i = 0; i < 3; i++) {
				if (i == 0) {
					str = string.Empty;
				} else {
					// For example, i = 2 gives the suffix "2", so the key ends in Profile2.
					str = (i)+string.Empty;
				}
				GameObject profile = profiles [i];
				UILabel goldLabel = profile.transform.FindChild ("GoldLabel").GetComponent<UILabel> ();
				UILabel gemLabel = profile.transform.FindChild ("GemsLabel").GetComponent<UILabel> ();
				UILabel starLabel = profile.transform.FindChild ("StarLabel").GetComponent<UILabel> ();
				UILabel chapterLabel = profile.transform.FindChild ("ChapterLabel").GetComponent<UILabel> ();
				if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=Profile" + str)) {
					Debug.Log (GamePublic.sceneObjectFile + "?tag=totalMoney" + str);
					goldLabel.text = GamePublic.getCoinsByProfile (i)+string.Empty;
					gemLabel.text = GamePublic.getGemsByProfile (i)+string.Empty;
					starLabel.text = GamePublic.getStarsByProfile (i)+string.Empty;

					// Scans the slot's lastDayUnlock keys 49 down to 10. The label shows the first (highest)
					// match, e.g. key 23 gives "Chapter 23". With no match the label is left unchanged.
					for (int m = GamePublic.NUMBER_CITY; m > 0; m--) {
						// Cities that isActiveCity rejects are skipped entirely.
						if (GamePublic.isActiveCity (m+string.Empty)) {
							for (int j = 9; j >= 0; j--) {
								if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (j + 10 * m) + str)) {
									Debug.Log ("break break freaking");
									chapterLabel.text = "Chapter "+(j + 10 * m);
									// Setting m to 0 ends the outer loop once the break leaves the
									// inner one.
									m = 0;
									break;
								}
							}
						}
					}
				} else {
					goldLabel.text = "-";
					gemLabel.text = "-";
					starLabel.text = "-";
					chapterLabel.text = "Chapter -";
					Debug.Log ("Not Found");
				}

			}
		}
	}
	public void selectProfile(){
		string str = UIButton.current.name;
		// The button name's last character is the 1-based slot number, for example "Profile2"
		// gives 2, which is saved as index 1. A non-digit last character makes int.Parse throw.
		int profile = int.Parse(str.Substring (str.Length - 1));
		ES2.Save (profile - 1, GamePublic.sceneObjectFile + "?tag=lastSelectProfile");
		// Same suffix Start reads: "" for the first slot.
		ES2.Save (true, GamePublic.sceneObjectFile + "?tag=Profile" + GamePublic.selectProfile);
		Application.LoadLevel ("Menu");
		Debug.Log (profile);
	}
	public void backToMenu(){
		Application.LoadLevel ("Menu");
	}
}
