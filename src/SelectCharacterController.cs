using UnityEngine;

public class SelectCharacterController : MonoBehaviour
{
	public SelectCharacterController ()
	{
	}
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void backScene()
	{
		Application.LoadLevel ("Menu");
	}
	public void selectCharacter()
	{
		// Key is the pressed button's name, so each character button must be named as its saved
		// id.
		ES2.Save<string> (UIButton.current.name, GamePublic.sceneObjectFile+"?tag=character"+GamePublic.selectProfile);
		// Save must finish before loading, since WorldScene reads this choice.
		Application.LoadLevel("WorldScene");
	}
}
