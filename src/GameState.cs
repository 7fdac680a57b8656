/// <summary>
/// The game's phases: starting, playing or paused.
/// </summary>
public enum GameState {
	STARTING,
	PLAYING,
	PAUSED
}
