/*
 * Draws a top bar, a caption and a button back to the start menu, all laid out at 1024×768 and
 * scaled to the screen.
 */
using UnityEngine;

// This script show the multi camera/Layer stuff

public class GuiLayer : MonoBehaviour {

	void OnGUI(){
		GUI.matrix=Matrix4x4.Scale(new Vector3(Screen.width/1024.0f,Screen.height/768.0f,1));
	
		GUI.Box(new Rect(0,-4,1024,30),string.Empty);
		GUILayout.Label("Multi layers/camera example and reserved area");
		if (GUI.Button(new Rect (512-100, 700,200,50 ), "Main menu")){
				Application.LoadLevel("StartMenu");
		}
	}
}
