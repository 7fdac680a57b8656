/*
 * Per-level options set in the Inspector: whether the level is a bonus level and its timeout, and
 * whether it is a tutorial level. Each is exposed through a getter.
 */
using UnityEngine;

public class LevelOptionsController : MonoBehaviour {

	[SerializeField]public bool IsBonusLevel;
	[SerializeField]public float BonusTimeOut;

	[SerializeField]public bool IsTutorialLevel;

	private bool cutShurikenComplete;
	private bool cutEnemyComplete;
	private bool goForwardComplete;
	
	// Use this for initialization
	void Start () {
	}
	
	public bool GetIsBonusLevel() {
		return this.IsBonusLevel;
	}

	public float GetBonusTimeOut() {
		return this.BonusTimeOut;
	}

	public bool GetIsTutorialLevel() {
		return this.IsTutorialLevel;
	}

}
