/*
 * Fills one day cell of a comeback reward grid: the "Day N" and "N GEMS" labels, on or off
 * background and icon textures loaded from Resources, and the lock and tomorrow markers.
 */
using UnityEngine;

public class CellCBManager : MonoBehaviour {

	public UILabel daylabel;
	public UILabel daygems;
	public UITexture typeTexture;
	public GameObject lockTexture;
	public GameObject tomorrowTexture;

	private void Start()
	{
	}

	public void setActiveWithDay(bool isActivePP , int day, bool isTomorrow)
	{
		// The cell's own GameObject must carry a UITexture, since both branches below assign to
		// it.
		UITexture background = this.gameObject.GetComponent<UITexture>();

		daylabel.text = "Day " + day;
		daygems.text = day + " GEMS";
		if(isActivePP){
			background.mainTexture = Resources.Load("ComeBack/Background_on") as Texture;
			typeTexture.mainTexture = Resources.Load("ComeBack/tickOK", typeof(Texture)) as Texture;
			lockTexture.SetActive(false);
		}
		else{
			background.mainTexture = Resources.Load("ComeBack/Background_off")as Texture;
			// Icons are numbered from zero, so day 1 loads "ComeBack/gem0".
			typeTexture.mainTexture = Resources.Load("ComeBack/gem"+(day-1), typeof(Texture)) as Texture;
			lockTexture.SetActive(true);
		}

		if(isTomorrow){
			tomorrowTexture.SetActive(true);
		}else{
			tomorrowTexture.SetActive(false);
		}

		// Runs after the icon is chosen so the widget takes that texture's size.
		typeTexture.MakePixelPerfect();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
