using UnityEngine;

/// <summary>
/// Pauses a running game outside help while the popup is up, and closing it resumes only what Start
/// paused. Start and Closed must stay paired.
/// </summary>
public class PopUpCoinGemFree : MonoBehaviour
{
    public GameObject lbl;
    bool isPaused;
    // Use this for initialization
    void Start()
    {
        if (PlayGameController.isHelp == false && GamePublic.currentState == GamePublic.GameState.GameRunning)
        {
            GamePublic.currentState = GamePublic.GameState.GamePause;
            isPaused = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Closed()
    {
        AudioClip mcl = (AudioClip)Resources.Load("Sound/click", typeof(AudioClip));
        NGUITools.PlaySound(mcl);
        // Resume play before Destroy so a game this popup paused is never left paused once it is gone.
        if (isPaused)
        {
            GamePublic.currentState = GamePublic.GameState.GameRunning;
        }
        Destroy(this.gameObject);

    }
}
