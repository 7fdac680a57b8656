/*
 * Moves the main camera to stay one unit right of this object horizontally.
 */
using UnityEngine;

public class SmoothFollowPlayerScript : MonoBehaviour
{
	void Start () {
	}
	void LateUpdate () {
		Camera.main.transform.position = new Vector3( transform.position.x + 1, Camera.main.transform.position.y, Camera.main.transform.position.z );
	}
}
