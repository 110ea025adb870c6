/*
 * Plays songs from a current list through MediaPlayer, looping through the list. Update must be
 * called repeatedly: while the flag says nothing is playing it starts the current song and records
 * its duration, and once the play position comes within one second of that duration it clears the
 * flag and advances the index, wrapping to zero after the last song. Each set method swaps in the
 * forest, burnt forest or boss list, stops playback and restarts from the first song.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace Calrevel
{
    class InGameMusic
    {
	    private List<Song> currentSongList;
	    public  List<Song> forestSongs;
	    public  List<Song> burntForestSongs;
	    public  List<Song> bossSongs;
        public bool        playing;
        private int        currentSongIndex;
        TimeSpan           dur;


	    /** Constructor. */
	    public InGameMusic()
	    {
            // A set method must run before Update, because the initial current list is empty and
            // each set method resets this index to 0.
            currentSongIndex = 1;
            playing = false;
            forestSongs = new List<Song>();
            burntForestSongs = new List<Song>();
            currentSongList = new List<Song>();
            bossSongs = new List<Song>();
            dur = new TimeSpan();
	    }


	    public void Update()
	    {
            if (!playing)
            {
                playing = true;
                MediaPlayer.Play(currentSongList[currentSongIndex]);
                dur = currentSongList[currentSongIndex].Duration;
            }

            TimeSpan temp = MediaPlayer.PlayPosition;
            TimeSpan range = new TimeSpan(0, 0, 1);

            // For a 180-second song this fires once the play position passes 179 seconds.
            if (temp > dur - range)
            {
                playing = false;
                if (currentSongIndex < currentSongList.Count - 1)
                {
                    currentSongIndex++;
                }
                else
                    currentSongIndex = 0;
            }

	    }

	    public void setForest()
	    {
		    // The list is shared by reference, so songs added to forestSongs later also appear
		    // here.
		    currentSongList = forestSongs;
            MediaPlayer.Stop();
            playing = false;
            currentSongIndex= 0;
	    }

	    public void setBurntForest()
	    {
		    currentSongList = burntForestSongs;
            MediaPlayer.Stop();
            playing = false;
            currentSongIndex = 0;
	    }
	
	    public void setBoss()
	    {
		    currentSongList = bossSongs;
            MediaPlayer.Stop();
            playing = false;
            currentSongIndex = 0;
	    }
    }
}
