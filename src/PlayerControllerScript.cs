/*
 * Holds one flag, triggerStayLocked, set directly or through SetTriggerStayLocked.
 */
using UnityEngine;

public class PlayerControllerScript : MonoBehaviour {

	public bool triggerStayLocked;

	public void SetTriggerStayLocked(bool value) {
		triggerStayLocked = value;
	}
}
