/*
 * Animates a title label: after a 1 s delay it slides from y = 540 to the origin over 0.8 s. It
 * then swaps texture for texture2, plays a ready sound, and scales from 1 to 1.3 over 0.5 s. When
 * the scaling ends, it destroys its own object.
 */
using UnityEngine;

public class TitleLabelController : MonoBehaviour {

	public GameObject texture;
	public GameObject texture2;
	// Use this for initialization
	void Start () {
		TweenPosition tween = TweenPosition.Begin (this.gameObject, 0.8f, new Vector3(0, 540, 0));
		tween.delay = 1.0f;
		tween.from = new Vector3 (0, 540, 0);
		tween.to = Vector3.zero;
		tween.AddOnFinished (this.onPositionAnimationFinish);
	}

	public void onPositionAnimationFinish(){
		texture.SetActive (false);
		texture2.SetActive (true);
		TweenScale tweenScale = TweenScale.Begin (this.gameObject, 0.5f, Vector3.one);
		tweenScale.delay = 0.0f;
		tweenScale.from = Vector3.one;
		tweenScale.to = new Vector3(1.3f,1.3f,1.3f);
		tweenScale.AddOnFinished (this.onScaleAnimationFinish);

		AudioClip effectClip = Resources.Load ("Sound/ready_start", typeof(AudioClip)) as AudioClip;
		NGUITools.PlaySound (effectClip);
	}

	public void onScaleAnimationFinish(){
		// Destroying the object here also ends its tweens.
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
