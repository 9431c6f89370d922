/*
 * Keeps a music button icon and an optional AudioSource in step with a saved enableSound flag.
 * UpdateState loads the flag (true when nothing is saved), plays or pauses the local source, and
 * picks the on or off icon. An object named musicButton uses one icon set and any other object
 * uses a second set. toggleMusicStage flips and saves the flag, then refreshes this object and the
 * scene's music object.
 */
using UnityEngine;

public class BackgroundMusicManager : MonoBehaviour {
	
	public bool isEnableSound;
	
	public UITexture texture;
	public AudioSource audioSouce;

	void Start () {
		UpdateState();
	}

	public void UpdateState(){
		isEnableSound = true;
		audioSouce = gameObject.GetComponent<AudioSource>();

		// With no saved value the flag stays true, so music starts enabled.
		if(ES2.Exists(GamePublic.sceneObjectFile + "?tag=enableSound")){
			isEnableSound = ES2.Load<bool>(GamePublic.sceneObjectFile+"?tag=enableSound");
		} 

		if(audioSouce){
			if(!isEnableSound) {
				audioSouce.Pause();
			} else {
				audioSouce.Play();
			}
		}

		if(!isEnableSound) {
			if(gameObject.name == "musicButton"){
				texture.mainTexture = Resources.Load("MenuScene/music_off") as Texture;
			} else {
				texture.mainTexture = Resources.Load("MenuScene/music-off1") as Texture;
			}
		} else {
			if(gameObject.name == "musicButton"){
				texture.mainTexture = Resources.Load("MenuScene/button-music") as Texture;
			} else {
				texture.mainTexture = Resources.Load("MenuScene/MUSIC") as Texture;
			}
		}
	}

	public void toggleMusicStage(){
		AudioClip clip = Resources.Load("Sound/click", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound(clip);		

		Debug.Log("toggle music stage");
		AudioSource audioSouce = gameObject.GetComponent<AudioSource>();
		if(audioSouce){
			// Icons are chosen from the state before the flip: if sound is on now, the off icon is
			// shown and playback is paused.
			if(isEnableSound){
				if(gameObject.name == "musicButton"){
					texture.mainTexture = Resources.Load("MenuScene/music_off") as Texture;
				} else {
					texture.mainTexture = Resources.Load("MenuScene/music-off1") as Texture;
				}
		
				audioSouce.Pause();
			} else {
				if(gameObject.name == "musicButton"){
					texture.mainTexture = Resources.Load("MenuScene/button-music") as Texture;
				} else {
					texture.mainTexture = Resources.Load("MenuScene/MUSIC") as Texture;
				}

				audioSouce.Play();
			}
			isEnableSound = !isEnableSound;
			ES2.Save(isEnableSound,GamePublic.sceneObjectFile + "?tag=enableSound");
		} else {
			// Without a local AudioSource, the flag is saved before UpdateState runs because
			// UpdateState re-reads it from storage. Reversing the order would bring back the old
			// state.
			isEnableSound = !isEnableSound;
			ES2.Save(isEnableSound,GamePublic.sceneObjectFile + "?tag=enableSound");
			GameObject backgroundMusic = GameObject.Find("BackgroundMusic");
			
			if(!backgroundMusic){
				// Falls back to an object named musicButton when the scene has no BackgroundMusic
				// object.
				backgroundMusic = GameObject.Find("musicButton");
			}

			BackgroundMusicManager bmm = backgroundMusic.GetComponent<BackgroundMusicManager>();			
			
			UpdateState();
			
			if(bmm){
				bmm.UpdateState();
			}
		}
	}

	void Update () {
	
	}
}
