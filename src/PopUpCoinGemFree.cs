using UnityEngine;

/// <summary>
/// Pauses the game while the popup is up, and closing it resumes play. Start and Closed must stay
/// paired.
/// </summary>
public class PopUpCoinGemFree : MonoBehaviour
{
    public GameObject lbl;
    // Use this for initialization
    void Start()
    {
        GamePublic.currentState = GamePublic.GameState.GamePause;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Closed()
    {
        AudioClip mcl = (AudioClip)Resources.Load("Sound/click", typeof(AudioClip));
        NGUITools.PlaySound(mcl);
        // Resume play before Destroy so the game is never left paused once the popup is gone.
        GamePublic.currentState = GamePublic.GameState.GameRunning;
        Destroy(this.gameObject);

    }
}
