/*
 * When a level starts, stops the menu music and then starts the game music on the sound manager.
 */
using UnityEngine;


public class LevelsManagerScript : MonoBehaviour {

	void Start()
	{
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().StopMenuMusic();
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayGameMusic();
    }

}
