/*
 * Where a UIButton is anchored on the screen.
 */
public enum Anchor {
	Middle,
}
