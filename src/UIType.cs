/*
 * The screens of the UI, one UITypeTag each. UIManager.Init indexes the tags by the int value, so
 * the values run 0..n-1. Main is the title screen under a second name.
 */
public enum UIType {
	Title,
	TitleUI,
	Dialog,
	Ad,
	AdPro,
	Badge,
	Play,
	Main = Title,
}
