/*
 * Updates the shared StateManager.slashState as player animations reach idle, slash or push
 * points, and plays the matching sounds through a sound manager cached in Start. Idle also clears
 * the controller's trigger-stay lock and the Animator's "Pushing" flag.
 */
using UnityEngine;

public class PlayerAnimationMethods : MonoBehaviour {

    /// <summary>
    /// Cached in Start; methods called before Start would find it null.
    /// </summary>
    SoundEffectManagerScript soundmanagerscript;

	// Use this for initialization
	void Start () {
        soundmanagerscript = GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>();
	}

    void PlayerIdle()
    {
		StateManager.slashState = SlashState.IDLE;
        this.GetComponent<PlayerControllerScript>().SetTriggerStayLocked(false);
        this.GetComponent<Animator>().SetBool("Pushing", false);
    }

    void PlayerSlashing()
    {
		StateManager.slashState = SlashState.SLASHING;

		soundmanagerscript.PlaySpecificEffect (1, false);
    }

    void PlayerPushing()
    {
        // Pushing sets the state to IDLE rather than SLASHING, so a push is not treated as a
        // slash.
        StateManager.slashState = SlashState.IDLE;

        soundmanagerscript.PlaySpecificEffect(20, false);
    }
}
