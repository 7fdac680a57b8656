/// <summary>
/// Whether a slash is idle or under way.
/// </summary>
public enum SlashState {
	IDLE,
	SLASHING
}
