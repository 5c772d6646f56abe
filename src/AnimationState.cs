/*
 * The states of a UIButton's animation.
 */
public enum AnimationState {
	NONE,
	START,
	PRESSED,
	RELEASED,
	END,
}
