/*
 * An enemy that keeps a health count and throws one pooled shuriken at the player on request.
 * Start caches the Animator, finds the player by GameManager's name and creates a hidden, disabled
 * shuriken. FindPlayerAndThrowWeapon works only during play: it turns toward the player, starts
 * ThrowWeapon and releases the player's trigger-stay lock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackNinjaScript : MonoBehaviour {

	private GameObject player;
	private float nextActionTime;
	public int blackNinjaHealth = 3;
	[SerializeField]public int shurikenCountToThrow = 1;
	private Animator animatorBlackNinja;
	private GameObject blackNinjaShuriken;

	// Use this for initialization
	void Start () {
		animatorBlackNinja = gameObject.GetComponent<Animator>();
		player = GameObject.Find(GameManager.Instance.GetPlayerName());
		blackNinjaShuriken = (GameObject)Instantiate (Resources.Load ("WeaponShuriken"), new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity);
		blackNinjaShuriken.GetComponent<WeaponShurikenScript> ().enabled = false;
		blackNinjaShuriken.SetActive (false);
	}

	public void ShurikenDeactive() {
		blackNinjaShuriken.SetActive (false);
	}

	public void UpdateHealth(int val) 
	{
		// Unlike AirNinjaScript, health changes here apply in any game state.
		this.blackNinjaHealth += val;
	}

	public int GetHealth() {
		return this.blackNinjaHealth;
	}

	public void FindPlayerAndThrowWeapon() {
		if (StateManager.gameState == GameState.PLAYING) {
			// The ninja is flipped when at or right of the player, which is the reverse of the
			// AirNinjaScript condition.
			if (transform.position.x >= player.transform.position.x) {
				transform.rotation = Quaternion.identity;
				gameObject.transform.Rotate (Vector3.up * 180);
			} else {
				transform.rotation = Quaternion.identity;
			}
			StartCoroutine (ThrowWeapon (1, 1.0f));
			this.player.GetComponent<PlayerControllerScript> ().SetTriggerStayLocked (false);
		}
	}

	IEnumerator ThrowWeapon(int weaponCount, float weaponThrowInterval) {
		// The ninja throws only within 8 units horizontally and sets animation State 1 while
		// throwing. Each pass spawns the shuriken 1.7 units above the ninja.
		if (Mathf.Abs (player.transform.position.x - this.transform.position.x) <= 8f) {
			animatorBlackNinja.SetInteger ("State", 1);
			for (int i = 0; i < shurikenCountToThrow; i++) {
				Vector3 positionOfShuriken = new Vector3 (this.transform.position.x, this.transform.position.y + 1.7f, this.transform.position.z);
				blackNinjaShuriken.SetActive (true);
				blackNinjaShuriken.transform.position = positionOfShuriken;
				blackNinjaShuriken.GetComponent<WeaponShurikenScript> ().enabled = true;
				blackNinjaShuriken.GetComponent<WeaponShurikenScript> ().ThrowShuriken(player.transform.position);
				yield return new WaitForSeconds (weaponThrowInterval);
			}
			animatorBlackNinja.SetInteger ("State", 0);
		}
	}
}
