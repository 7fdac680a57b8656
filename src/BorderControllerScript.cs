/*
 * Reacts to triggers from objects whose name contains "Player", but takes no action on them.
 */
using UnityEngine;

public class BorderControllerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter2D(Collider2D carpilanNesne){
		if (carpilanNesne.name.Contains ("Player")) {
		}
	}


}
