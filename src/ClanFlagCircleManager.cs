using UnityEngine;

//add this to each level! and attach!
public class ClanFlagCircleManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//currentLevel flag image
		Sprite currentLevelFlag = GameObject.Find(Application.loadedLevelName).gameObject.GetComponent<SpriteRenderer> ().sprite; 

		//bonus levellara clan flag circle arkaplanını aynı yapıyor
		var bonus_flag_backgrounds = GameObject.FindGameObjectsWithTag("FlagCircle");
		// Every FlagCircle-tagged object gets the flag sprite of the object named after the loaded
		// scene, so each level needs such an object.
		foreach (var bonus_flag_background in bonus_flag_backgrounds) {
			bonus_flag_background.gameObject.GetComponent<SpriteRenderer> ().sprite = currentLevelFlag;
		}
	}
}
