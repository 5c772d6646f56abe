/*
 * What a TitleButton does when it is released.
 */
public enum TitleButtonType {
	Loop,
	Option,
	Rank,
	PreviousSong,
	NextSong,
}
