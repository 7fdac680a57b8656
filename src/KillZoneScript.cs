/*
 * A collision zone. A player who touches it loses one health, hears one of three sounds and sees
 * the blood panel. The game then pauses if health has reached 0, or else the player is moved back.
 * Any other colliding object is destroyed.
 */
using UnityEngine;

public class KillZoneScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Player") {
            GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().UpdatePlayerHealth(-1);

            // The integer Range excludes its upper bound, so it returns 0, 1 or 2 with equal
            // chance.
            switch (Random.Range(0, 3))
            {
                case 0:
                    GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlaySpecificEffect(7, false);
                    break;
                case 1:
                    GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlaySpecificEffect(8, false);
                    break;
                case 2:
                    GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlaySpecificEffect(24, false);
                    break;
            }

            GameObject.Find("_LevelsUIManager").GetComponent<LevelsUIManagerScript>().ShowBloodPanelForPlayer();
            // Health is read after the decrement above. For example, 1 health becomes 0, which
            // pauses the game.
            if (GameObject.Find("_StatsManager").GetComponent<StatsManagerScript>().GetPlayerHealth() <= 0)
            {
                StateManager.gameState = GameState.PAUSED;
            }
            else
            {
                // The player is found by the fixed name "Player". For example, a player at x=20 is
                // placed at (15, 4) and falls from there.
                GameObject player = GameObject.Find("Player");
                player.transform.position = new Vector3(player.transform.position.x - 5f, 4.0f, player.transform.position.z);
            }
        }
        else
        {
            Destroy(coll.gameObject);
        }
    }
}
