using UnityEngine;

/// <summary>
/// A thrown shuriken flies in a straight line toward where its target stood, while the script is enabled.
/// </summary>
public class WeaponShurikenScript : MonoBehaviour {

	public float speed = 5f;
	private Vector3 direction;

	public void ThrowShuriken(Vector3 target) {
		direction = (target - transform.position).normalized;
	}

	void Update () {
		transform.position = transform.position + direction * speed * Time.deltaTime;
	}
}
