/*
 * Holds the game state and slash state in static fields shared across all scripts.
 */
using UnityEngine;

public class StateManager : MonoBehaviour {

	public static GameState gameState;
	public static SlashState slashState;
}
