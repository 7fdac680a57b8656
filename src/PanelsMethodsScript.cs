/*
 * Holds private methods that Unity can call by name, for example from animation events. One
 * deactivates this object, one loads a scene by name, and the rest play sound effects through the
 * sound manager: effect 3, a random one, or a given index with or without looping.
 */
using UnityEngine;

public class PanelsMethodsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void HidePanel()
	{
		this.gameObject.SetActive(false);
	}

	void LoadTheScene(string SceneName)
	{
		Application.LoadLevel(SceneName);
	}

	void PlayStoryPanelSound()
	{
		GameObject.Find ("_SoundManager").GetComponent<SoundEffectManagerScript> ().PlaySpecificEffect (3,false);
	}

    void PlayRandomSoundEffect()
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlayRandomEffect();
    }

    void PlaySpecificEffect(int keywordNum)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlaySpecificEffect(keywordNum, false);
    }

    void PlaySpecificEffectLoopy(int keywordNum)
    {
        GameObject.Find("_SoundManager").GetComponent<SoundEffectManagerScript>().PlaySpecificEffect(keywordNum, true);
    }
}
