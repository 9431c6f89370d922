/*
 * Builds the day-select screen for one city. Start shows the instruction panel once per profile,
 * clears the new-character flags and picks the city's shop picture. It then creates ten day cells
 * from saved unlock and star data, giving unlocked cells their stars and a click handler.
 * startPlay stores the chosen day and city and loads the washing or play scene, and toggleDialog
 * fades the panel in or out.
 */
using UnityEngine;

using System.Collections.Generic;
using Soomla.Store;
using Soomla;

using UnityEngine.Cloud.Analytics;
public class StagePanelController : MonoBehaviour {
	public GameObject stageGrid;
	public UILabel totalStarLabel;
	public int stageLevel;
	public float valueScrollBar = 0.0f;
	public UITexture shopItem;

	public GameObject btnMyRest;
	public UIPanel stageScroll;
    public GameObject shop;
    public GameObject instruc;
	public GameObject shopbutton;
	public GameObject scrollbar;

	// Use this for initialization
	void Start () {
        shop = GameObject.Find("ShopItem");
        instruc = GameObject.Find("Instruction");
		// Saved profile 0, 1 or 2 picks tag InstructionProfile1, 2 or 3. The first visit saves the
		// tag and shows the instruction, and later visits hide it. With no saved profile, the
		// first tag is used; any other profile value leaves the instruction as it is.
		if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=lastSelectProfile")) {
			int profile = ES2.Load<int>(GamePublic.sceneObjectFile+"?tag=lastSelectProfile");
			if (profile == 0) {
				if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile1")) {
					instruc.SetActive(false);
				} else {
					ES2.Save (true, GamePublic.sceneObjectFile + "?tag=InstructionProfile1");
					instruc.SetActive(true);
				}
			} else if (profile == 1) {
				if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile2")) {
					instruc.SetActive(false);
				} else {
					ES2.Save (true, GamePublic.sceneObjectFile + "?tag=InstructionProfile2");
					instruc.SetActive(true);
				}
			} else if (profile == 2) {
				if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=InstructionProfile3")) {
					instruc.SetActive(false);
				} else {
					ES2.Save (true, GamePublic.sceneObjectFile + "?tag=InstructionProfile3");
					instruc.SetActive(true);
				}
			} 
		} else {
			if (ES2.Exists(GamePublic.sceneObjectFile+"?tag=InstructionProfile1")){
				instruc.SetActive(false);
			} else {
				ES2.Save(true,GamePublic.sceneObjectFile+"?tag=InstructionProfile1");
				instruc.SetActive(true);
			}
		}
		GamePublic.unLockNewCharacter7 = false;
		GamePublic.unLockNewCharacter8 = false;
		GamePublic.unLockNewCharacter9 = false;
		GamePublic.unLockNewCharacter10 = false;
		
		GamePublic.unLockNewCharacter11 = false;
		GamePublic.unLockNewCharacter12 = false;
		GamePublic.unLockNewCharacter13 = false;
		GamePublic.unLockNewCharacter14 = false;
		GamePublic.unLockNewCharacter15 = false;
		GamePublic.unLockNewCharacter16 = false;
		GamePublic.current_city = stageLevel;
		// Cities 1 and 5 share one picture, as do 2 and 6, 3 and 7, and 4 and 8. Any other level
		// keeps the current texture.
		switch (stageLevel) {
		case 1:
		case 5:
			shopItem.mainTexture = Resources.Load ("stage/stage1", typeof(Texture)) as Texture;
			break;
		case 2:
		case 6:
			shopItem.mainTexture = Resources.Load ("stage/stage2", typeof(Texture)) as Texture;
			break;
		case 3:
		case 7:
			shopItem.mainTexture = Resources.Load ("stage/stage3", typeof(Texture)) as Texture;
			break;
		case 4:
		case 8:
			shopItem.mainTexture = Resources.Load ("stage/stage4", typeof(Texture)) as Texture;
			break;
		}
		
		int totalStar = 0;
		for (int i = 0; i < 10; i++) {
			bool isUnlock = false;
			// Saved keys join the tag, a day number and the profile. The day number is i plus ten
			// times the city, so city 2, cell 3 reads day 23.
			if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (i + (10 * stageLevel)) + "" + GamePublic.selectProfile)) {
				isUnlock = ES2.Load<bool> (GamePublic.sceneObjectFile + "?tag=lastDayUnlock" + (i + (10 * stageLevel)) +GamePublic.selectProfile);
			}
			Debug.Log(("isUnlockLevel "+i )+ isUnlock);
			GameObject stageObject = Instantiate (Resources.Load ("Prefab/StageCell"), Vector3.one, Quaternion.identity) as GameObject;

			stageObject.transform.parent = stageGrid.transform;

			stageObject.transform.localScale = Vector3.one;
			stageObject.transform.localPosition = Vector3.zero;
			// The name is the cell index, which startPlay parses to learn which day was clicked.
			stageObject.name = ""+i+"";
           
			//story mode
			int star = 0;
			if(ES2.Exists(GamePublic.sceneObjectFile+"?tag=totalStar"+(i + (10 * stageLevel))+""+GamePublic.selectProfile)){
				star = ES2.Load<int>(GamePublic.sceneObjectFile+"?tag=totalStar"+(i + (10 * stageLevel))+""+GamePublic.selectProfile);

			}
			totalStar += star;
			// The first cell is always open; the others need a saved unlock flag.
			if (isUnlock||i == 0) {
				UILabel lbl = stageObject.transform.GetChild (0).gameObject.GetComponent<UILabel> ();
				// Labels skip the wash cell: cell 4 reads DAY 5, cell 5 reads Wash and cell 6
				// reads DAY 6.
				lbl.text = "DAY " + (i+1);
				if(i==5){
					lbl.text="Wash ";
				}else if(i>5){
					lbl.text = "DAY " + i;
				}
				foreach (Transform items in stageObject.transform) {
					if (items.gameObject.name == "Texture") {
						// Each child named Texture uses up one star, so with 2 stars the first two
						// show filled and the rest empty.
						if (star > 0) {
							UITexture tx = items.gameObject.GetComponent<UITexture> ();
							tx.mainTexture = Resources.Load ("WorldScene/star", typeof(Texture)) as Texture;
							star--;
						} else {
							UITexture tx = items.gameObject.GetComponent<UITexture> ();
							tx.mainTexture = Resources.Load ("WorldScene/star-none", typeof(Texture)) as Texture;
						}
					}
				}
				
				// This value is overwritten for each open cell, so it ends at the last open index
				// over ten; with cells 0 to 3 open, it is 0.3.
				valueScrollBar = i / 10.0f;
				UIButton button = stageObject.GetComponent<UIButton> ();
				EventDelegate.Add (button.onClick, startPlay);
				
				} else {
				// Locked cells lose their children and get no click handler, leaving only the lock
				// picture.
				foreach (Transform items in stageObject.transform) {
					Destroy(items.gameObject);
					
				}
				UITexture tx = stageObject.GetComponent<UITexture> ();
				tx.mainTexture = Resources.Load ("WorldScene/stage-Lock", typeof(Texture)) as Texture;
			}
			
		}
		
		totalStarLabel.text = "" + totalStar + "/30";
		UIGrid grid = stageGrid.GetComponent<UIGrid> ();
		grid.Reposition ();
		grid.onReposition += onRepositionFinish;
	}

	/// <summary>
	/// Moves the scroll bar to the fraction worked out in Start.
	/// </summary>
	void onRepositionFinish (){
		scrollbar.GetComponent<UIScrollBar>().value = valueScrollBar;
	}

	// Update is called once per frame
	void Update () {
	}

	public void startPlay () {
		int item;
		// If the name does not parse, item stays 0 and the first day is loaded.
		int.TryParse (UIButton.current.name, out item);
		GamePublic.current_level = item;
		GamePublic.current_city = stageLevel;
		
		Debug.Log("=======[PRINONO]=======\n Load Level:"+item);
		if(item==0 && stageLevel == 1){
			string eventName = "Click Day1 Level 1";
			Dictionary<string, object> eventData = new Dictionary<string, object> ();
			eventData.Add ("potions", 1);
			UnityAnalytics.CustomEvent (eventName, eventData);
			Debug.Log ("Click Day1 Level 1");
		}
		// Cell 5 is the wash day and opens its own scene; every other cell opens GamePlay.
		if (item == 5) {
			Application.LoadLevel ("Washing");
		} else {
			Application.LoadLevel ("GamePlay");
		}
	}   

    public void toggleDialog()
    {
        AudioClip mcl = (AudioClip)Resources.Load("Sound/click", typeof(AudioClip));
        NGUITools.PlaySound(mcl);
        //Fade in or fade out an element depending on its current value.
        if (this.gameObject.activeInHierarchy)
        {//if the dialog is displayed
            // Fades from opaque to clear, and onFinishAnimation then destroys the dialog; a fade-in keeps it.
            TweenAlpha 	tweenAlpha = TweenAlpha.Begin(this.gameObject, 0.5f, 1);
			tweenAlpha.from = 1;
			tweenAlpha.to = 0;

            
            tweenAlpha.AddOnFinished(onFinishAnimation);
        }
        else
        {//if the dialog is hidden
            this.gameObject.SetActive(true);
			TweenAlpha tweenAlpha = TweenAlpha.Begin (this.gameObject, 0.5f,1f);
			tweenAlpha.from = 0;
			tweenAlpha.to = 1;

            
			tweenAlpha.AddOnFinished(onFinishAnimation);
        }

    }
    /// <summary>
    /// Reads the target alpha from the TweenAlpha on this object, so it relies on toggleDialog
    /// having set from and to.
    /// </summary>
    private void onFinishAnimation()
    {
        if (GetComponent<TweenAlpha>().to == 0)
        {
            Destroy(this.gameObject);
        }
    }
}
