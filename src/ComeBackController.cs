/*
 * Pays a gem reward once per calendar day on a seven-day streak when the dialog starts. It loads
 * the saved streak and last claim time from ES2, lights the day cells, pays the gems, and saves
 * the advanced streak with the current time.
 */
using UnityEngine;
using System;

public class ComeBackController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		dailyBonusCheck ();
	}
	void dailyBonusCheck(){
		int currentDay = 0;
		DateTime lastTime = DateTime.FromOADate (0);
		if (ES2.Exists (GamePublic.sceneObjectFile + "?tag=DailyBonus")) {
			currentDay = ES2.Load<int> (GamePublic.sceneObjectFile + "?tag=DailyBonus");
			lastTime = DateTime.FromOADate(ES2.Load<double> (GamePublic.sceneObjectFile + "?tag=DateBonus"));
		}
		DateTime currentTime = DateTime.Now;
		if ((lastTime.Day == currentTime.Day) && (lastTime.Month == currentTime.Month)
		    && (lastTime.Year == currentTime.Year)) {
			return;
		} 
		else {
			// A gap of more than one calendar day restarts the streak, and so does having no save,
			// since the date then stays at OA day 0.
			if((currentTime.Date - lastTime.Date).TotalDays>1)
			{
				currentDay=0;
			}
			if(currentDay>=7)
			{
				currentDay=0;
			}
			foreach (Transform child in gameObject.transform) {
				if(child.gameObject.tag=="CellComeBack")
				{
					// The day number is the last character of the cell's name.
					int position=int.Parse(child.gameObject.name.Substring(child.name.Length-1));
					Debug.Log("forrrr:"+currentDay+"   "+child.gameObject.tag+"=="+currentDay+"=="+position);
					CellCBManager cell=child.gameObject.GetComponent<CellCBManager>();
					bool doneReward=false;
					// With currentDay 2, cells 1 to 3 show as done and cell 4 as the next bonus; 3
					// gems are paid and 3 is saved.
					if(position-1<=currentDay)
					{
						doneReward=true;
					}
					bool hasBonus=false;
					if(position-1==currentDay+1)
					{
						hasBonus=true;
					}
					cell.setActiveWithDay(doneReward,position,hasBonus);
				}
			}
			GamePublic.addGems(currentDay+1);
			currentDay=currentDay+1;
			ES2.Save(currentDay, GamePublic.sceneObjectFile + "?tag=DailyBonus");
			ES2.Save(currentTime.ToOADate(), GamePublic.sceneObjectFile + "?tag=DateBonus");
		}
	}
	
	public void closeDialog(){
		Destroy (gameObject);
	} 
	// Update is called once per frame
	void Update () {
	
	}
}
