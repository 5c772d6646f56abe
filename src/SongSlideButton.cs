/*
 * Selects the song with songID both when a press begins and while it is held; the check against
 * the current queue entry stops a held press from switching again each frame. The start and
 * release animations finish at once.
 */
using UnityEngine;

public class SongSlideButton : UIButton {

    public int songID;

	void Start () {
	}

	public override float StartAnimation (float progress) {
		return 1;
	}

	public override float ReleasedAnimation (float progress) {
		return 1;
	}

    public override void Pressing()
    {

        if (Music.player.que != songID)
        {
            Music.player.SetSong(songID);
            SongSwitcher.instance.SwitchSong();
        }
    }

    public override void Pressed()
    {
        if (Music.player.que != songID)
        {
            Music.player.SetSong(songID);
            SongSwitcher.instance.SwitchSong();
        }
    }
}
