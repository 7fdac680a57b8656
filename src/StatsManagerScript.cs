/*
 * Keeps health, coins, tanto and the last level played in PlayerPrefs, with defaults when a key is
 * missing: health playerMaxHealth (10), coins 0, tanto 10, last level "Level-0", so the first
 * level to play is Level-1. Kills per level live only in a field. GOTONextLevel saves the given
 * name, then returns the one after it.
 */
using UnityEngine;

/// <summary>
/// The player's stats live in PlayerPrefs, so they outlive scene loads and New Career wipes them.
/// </summary>
public class StatsManagerScript : MonoBehaviour {

	public int playerMaxHealth = 10;
	private int playerKillsByLevel;

	public int GetPlayerHealth() {
		return PlayerPrefs.GetInt ("PlayerHealth", playerMaxHealth);
	}

	public int GetPlayerMaxHealth() {
		return playerMaxHealth;
	}

	public void ResetPlayerHealth() {
		PlayerPrefs.SetInt ("PlayerHealth", playerMaxHealth);
	}

	public void UpdatePlayerHealth(int change) {
		// The sum is stored as is, not held between 0 and playerMaxHealth.
		PlayerPrefs.SetInt ("PlayerHealth", GetPlayerHealth () + change);
	}

	public int GetPlayerCoins() {
		return PlayerPrefs.GetInt ("PlayerCoins", 0);
	}

	public void UpdatePlayerCoins(int change) {
		PlayerPrefs.SetInt ("PlayerCoins", GetPlayerCoins () + change);
	}

	public int GetPlayerTanto() {
		return PlayerPrefs.GetInt ("PlayerTanto", 10);
	}

	public void ResetPlayerKillsByLevel() {
		playerKillsByLevel = 0;
	}

	public int GetPlayerKillsByLevel() {
		return playerKillsByLevel;
	}

	public void SaveLastLevelName(string levelName) {
		PlayerPrefs.SetString ("lastLevelName", levelName);
	}

	// "Level-7" saved gives "Level-8".
	public string GetNextLevelNameToPlay() {
		string lastLevelName = PlayerPrefs.GetString ("lastLevelName", "Level-0");
		return "Level-" + (int.Parse (lastLevelName.Replace ("Level-", string.Empty)) + 1);
	}

	public string GOTONextLevel(string levelName) {
		SaveLastLevelName (levelName);
		return GetNextLevelNameToPlay ();
	}
}
