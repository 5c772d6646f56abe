/*
 * The layer ids of the Play screen.
 */
public enum GameState {
	Playing,
	Pause,
}
