/*
 * Holds one timed voice cue: an X position that triggers it, the sound, a duration in milliseconds
 * and a played flag that starts false; the empty constructor gives zero values and no sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Calrevel
{
    class FaeryEvent
    {
        public float triggerX;
        public SoundEffect voice;
        public long duration;

        public bool played;

        public FaeryEvent(float trig, SoundEffect sfx, long millisecs)
        {
            triggerX = trig;
            voice = sfx;
            duration = millisecs;
            played = false;
        }

        public FaeryEvent()
        {
            triggerX = 0;
            voice = null;
            duration = 0;
            played = false;
        }

    }
}
