/*
 * The running game's score and the hot spots hit in it.
 */
public static class LevelDesign {

	public static int score;
	public static int hotspotCount;
}
