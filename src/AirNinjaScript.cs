/*
 * An airborne enemy that, while the game is playing and the player is within 10 units
 * horizontally, turns to face the player and drifts randomly inside a box that follows the player.
 * On request it throws shurikens at the player. Start looks up the player by the name GameManager
 * reports and creates one hidden, disabled shuriken, and every throw reuses that same object.
 * FindPlayerAndThrowWeapon turns the ninja, starts the ThrowWeapon coroutine and releases the
 * player's trigger-stay lock. ShurikenDeactive hides the shuriken again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AirNinjaScript : MonoBehaviour {

	private GameObject player;
	private float maxX = 4.1f;
	private float minX = -4.1f;
	/// <summary>
	/// This has no initializer and nothing here assigns it, so it stays 0 and the vertical range is
	/// -2 to 0.
	/// </summary>
	private float maxY;
	private float minY = -2f;
	private float moveSpeed = 1.5f;
	/// <summary>
	/// Time.time at which RandomMovement picks a new direction. It starts at 0, so the first call
	/// picks one.
	/// </summary>
	private float tChange;
	private float randomX;
	private float randomY;
	private float offsetX = 2f;
	private float offsetMaxY = 2f;
	private float offsetMinY = 0.3f;
	private float RangeXFromPlayer = 10f;
	public int airNinjaHealth = 3;
	[SerializeField]public int shurikenCountToThrow = 1;
	private Animator animatorAirNinja;
	private GameObject airNinjaShuriken;

	// Use this for initialization
	void Start () {
		player = GameObject.Find(GameManager.Instance.GetPlayerName());
		animatorAirNinja = gameObject.GetComponent<Animator>();
		airNinjaShuriken = (GameObject)Instantiate (Resources.Load ("WeaponShuriken"), new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity);
		airNinjaShuriken.GetComponent<WeaponShurikenScript> ().enabled = false;
		airNinjaShuriken.SetActive (false);
	}

	public void ShurikenDeactive() {
		airNinjaShuriken.SetActive (false);
	}

	void FixedUpdate () 
	{
		if (StateManager.gameState == GameState.PLAYING) {
			// Beyond 10 units the ninja neither turns nor moves.
			if (Mathf.Abs (player.transform.position.x - transform.position.x) <= RangeXFromPlayer) {
				// The rotation is reset to identity before the optional 180° flip, so repeated
				// frames never add up rotations and the facing depends only on the current side.
				if (gameObject.transform.position.x <= player.transform.position.x) {
					gameObject.transform.rotation = Quaternion.identity;
					gameObject.transform.Rotate (Vector3.up * 180);
				} else {
					gameObject.transform.rotation = Quaternion.identity;
				}

				RandomMovement();
			}
		}
	}

	private void RandomMovement()
	{
		if (Time.time >= tChange)
		{
			randomX = Random.Range(-2f, 2f); //random bir moveSpeed x değeri
			randomY = Random.Range(-2f, 2f); //random bir moveSPeed y değeri
			tChange = Time.time + Random.Range(.5f, 1.5f); //yeni random değerler 0.5 ile 1.5 saniye arasında
		}
		// Translate works in local space by default, so when the ninja is flipped 180° about Y the
		// world direction of randomX is mirrored.
		transform.Translate(new Vector3 (randomX,randomY, 0f) * moveSpeed * Time.deltaTime);
		// The bounce test and the clamp below both keep x within ±4.1 of the player.
		if (transform.position.x >= player.transform.position.x + maxX || transform.position.x <= player.transform.position.x + minX)
		{
			// The component is reversed here, before the clamp, so the following frames move the
			// ninja back inward instead of pinning it at the edge.
			randomX = -randomX;
		}       
		if (transform.position.y >= maxY || transform.position.y <= minY)
		{
			randomY = -randomY;
		}

		// The clamp is relative to the player's current x and also forces z to 0. For example,
		// with the player at x=10 and the ninja at x=15, x becomes 14.1.
		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, player.transform.position.x + minX, player.transform.position.x + maxX), Mathf.Clamp (transform.position.y, minY, maxY), 0f);
	}

	public void UpdateHealth(int val) 
	{
		// Outside PLAYING, health changes are dropped.
		if (StateManager.gameState == GameState.PLAYING) {
			this.airNinjaHealth += val;
		}
	}

	public int GetHealth() {
		return this.airNinjaHealth;
	}

	/// <summary>
	/// Throws shurikenCountToThrow times, waiting weaponThrowInterval seconds between throws. Each
	/// pass moves and relaunches the same pooled shuriken. Beyond 8 units nothing happens, and the
	/// animation State is not set.
	/// </summary>
	IEnumerator ThrowWeapon(int weaponCount, float weaponThrowInterval) {
		if (Mathf.Abs (player.transform.position.x - this.transform.position.x) <= 8f) {
			animatorAirNinja.SetInteger ("State", 1);
			for (int i = 0; i < shurikenCountToThrow; i++) {
				Vector3 positionOfShuriken = new Vector3 (this.transform.position.x, this.transform.position.y + 1.5f, this.transform.position.z);
				airNinjaShuriken.SetActive (true);
				airNinjaShuriken.transform.position = positionOfShuriken;
				airNinjaShuriken.GetComponent<WeaponShurikenScript> ().enabled = true;
				airNinjaShuriken.GetComponent<WeaponShurikenScript> ().ThrowShuriken(player.transform.position);
				yield return new WaitForSeconds (weaponThrowInterval);
			}
			animatorAirNinja.SetInteger ("State", 0);
		}
	}

	public void FindPlayerAndThrowWeapon() {
		if (transform.position.x <= player.transform.position.x) {
			transform.rotation = Quaternion.identity;
			transform.Rotate (Vector3.up * 180);
		} else {
			transform.rotation = Quaternion.identity;
		}
		if (StateManager.gameState == GameState.PLAYING) {
			StartCoroutine (ThrowWeapon (1, 1.0f));
			// This runs right after StartCoroutine, before the first wait in the coroutine has
			// passed.
			this.player.GetComponent<PlayerControllerScript> ().SetTriggerStayLocked (false);
		}
	}
}
