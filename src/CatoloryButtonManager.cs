/*
 * Category tabs for the restaurant panel, where each object tagged CatoloryButton holds a normal
 * and a selected texture. onSelect clears every tab, marks this one as selected, and sets
 * mrpc.catolory from the clicked button's name. checkState then tells mrpc to show the selected
 * category's grid and switches that tab to its selected texture.
 */
using UnityEngine;

public class CatoloryButtonManager : MonoBehaviour {
	public UITexture nomal;
	public UITexture select;

	public bool isSelectButton;

	public MyRestaurantPanelController mrpc;
	void Start () {
		checkState();
	}
	
	void Update () {
	
	}

	public void disableSelect(){
		isSelectButton = false;
		nomal.transform.gameObject.SetActive(true);
		select.transform.gameObject.SetActive(false);
	}

	public void onSelect(){

		// UIButton.current is the button whose click called this handler. Clicking a tab that is
		// already selected skips the reset and only reruns checkState.
		UIButton button = 	UIButton.current;

		if(!button.gameObject.GetComponent<CatoloryButtonManager>().isSelectButton){
			foreach (GameObject catoloryButton in GameObject.FindGameObjectsWithTag("CatoloryButton")) {
				CatoloryButtonManager cbm = catoloryButton.GetComponent<CatoloryButtonManager>();
				if(cbm){
					cbm.disableSelect();
				
				}
			}

			isSelectButton= true;
			if(button.name == "TableButton"){
				mrpc.catolory = "Table";
			} else if(button.name == "SmallTableButton"){
				mrpc.catolory = "SmallTable";
			} else if(button.name == "PlateButton"){
				mrpc.catolory = "Plate";
			}else if(button.name == "LargerBowlButton"){
				mrpc.catolory = "LargerBowl";
			}
		}



		checkState();
	}

	public void checkState(){

		foreach (GameObject catoloryButton in GameObject.FindGameObjectsWithTag("CatoloryButton")) {
			// Strips the Button suffix, so TableButton becomes Table. Each tagged object's name is
			// expected to end in Button.
			string catoloryName = catoloryButton.name.Substring(0, catoloryButton.name.Length - "Button".Length);

			if(catoloryButton.GetComponent<CatoloryButtonManager>().isSelectButton){
				mrpc.showGridItems(catoloryName);
				catoloryButton.GetComponent<CatoloryButtonManager>().nomal.transform.gameObject.SetActive(false);
				catoloryButton.GetComponent<CatoloryButtonManager>().select.transform.gameObject.SetActive(true);

			}
		}
	}
}
