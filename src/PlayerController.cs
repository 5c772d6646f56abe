/*
 * Whether the player may act: the title clears a new game to play, and pause stops it.
 */
public static class PlayerController {

	public static bool Playable;
}
