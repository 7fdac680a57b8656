/*
 * A persistent singleton holding gameplay settings shared across scenes. Awake keeps the first
 * instance, destroys any later duplicate and marks the survivor to outlive scene loads. The player
 * name is stored in PlayerPrefs under "PlayerName", while the shuriken count lives only in memory.
 */
using UnityEngine;

//GameManager genel player name, shuriken sayısı tutan ve şuanki hertürlü gameplay bilgisi olan
public class GameManager : MonoBehaviour {
	public static GameManager Instance;
	public bool playerLetMoveLeft;
	public bool playerLetMoveRight = false;
	public float velocityOfPlayer;
	private string playerName;
	public bool isTestMode = false;
	private int shurikenCountToThrow = 1;
    public float ninjasAssaultDuration = 4f;
	public float assaultRandomPeriodBound = 1.1f;
	public float shinobiNinjaWalkSpeed = 0.025f;
	public float shinobiRangeFromPlayerX = 35f;
	public float shinobiAssaultInstantiateTimes = 5.0f;
	public float shinobiNinjaWalkY = -4.71f;
    public int PlayerHealthPurchaseCoin = 45000;

	void Awake() {
		if (Instance != null && Instance != this) {
			// The whole duplicate game object is destroyed, and the return skips DontDestroyOnLoad
			// for it.
			Destroy (this.gameObject);
			return;
		} else {
			Instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	//player name set get
	public string GetPlayerName() {
		// The name is reread on every call and defaults to "Player". The enemy scripts use it with
		// GameObject.Find, so it must match the player object's name.
		playerName = PlayerPrefs.GetString("PlayerName", "Player");
		return this.playerName;
	}

	public void SetPlayerName(string value) {
		playerName = value;
		PlayerPrefs.SetString ("PlayerName", value);
	}

	//Shuriken sayısı set get
	public int GetShurikenCountToThrow() {
		return this.shurikenCountToThrow;
	}

	public void SetShurikenCountToThrow(int newValue) {
		this.shurikenCountToThrow = newValue;	
	}

	public void setMusicVolume(float newVolume) {
	}
}
