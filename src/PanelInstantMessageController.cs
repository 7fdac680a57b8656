/*
 * Sets the instant-message panel's "PanelInstantMessageState" animator integer to 0 and sets the
 * shared StateManager.gameState back to PLAYING.
 */
using UnityEngine;

public class PanelInstantMessageController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void GotoPanelInstantMessageStateIdle()
	{
        this.gameObject.GetComponent<Animator>().SetInteger("PanelInstantMessageState", 0);
        StateManager.gameState = GameState.PLAYING;
	}
}
