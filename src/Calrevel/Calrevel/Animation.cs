/*
 * Steps a sprite animation through a frame sequence on a fixed millisecond interval and maps the
 * current frame to a source rectangle on a sprite sheet. Callers fill rectList with rectangles and
 * frameList with 1-based indices into rectList, pick one of four playback modes, call update once
 * per game frame, then read getRectangle. After construction or any set call, exactly one of the
 * four mode flags is true.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Calrevel
{
    class Animation
    {
        public List<Rectangle> rectList;
        public List<int> frameList;
        /// <summary>
        /// Mode flags: the constructors and set methods always leave exactly one of these four
        /// true.
        /// </summary>
        bool looping;
        bool forwards;
        bool backwards;
        bool forAndBack;
        /// <summary>
        /// Index into frameList, not into rectList.
        /// </summary>
        public int currentFrame;

        long mTimeBetweenFrames;
        public long timeBetweenFrames
        {
            get { return mTimeBetweenFrames; }
            set { mTimeBetweenFrames = value; }
        }

        /// <summary>
        /// Milliseconds accumulated since the last frame step. After each step it keeps the
        /// remainder, so timing does not drift.
        /// </summary>
        long mTimeRun;
        long timeRun
        {
            get { return mTimeRun; }
            set { mTimeRun = value; }
        }

        public Animation()
        {
            currentFrame = 0;
            rectList = new List<Rectangle>();
            frameList = new List<int>();
            looping = true;
            forwards = false;
            backwards = false;
            forAndBack = false;
            timeBetweenFrames = 250;
            timeRun = 0;
        }
        /// <summary>
        /// Mode 0 loops, 1 plays forward once, 2 plays backward to the first frame and 3 sets
        /// forAndBack. Any other value falls back to looping.
        /// </summary>
        public Animation(int mode)
        {
            currentFrame = 0;
            rectList = new List<Rectangle>();
            frameList = new List<int>();
            looping = false;
            forwards = false;
            backwards = false;
            forAndBack = false;
            timeBetweenFrames = 250;
            if (mode == 0)
                looping = true;
            else if (mode == 1)
                forwards = true;
            else if (mode == 2)
                backwards = true;
            else if (mode == 3)
                forAndBack = true;
            else
                looping = true;
            timeRun = 0;
        }

        public void setLooping()
        {
            looping = true;
            forwards = false;
            backwards = false;
            forAndBack = false;
        }
        public void setForwards()
        {
            looping = false;
            forwards = true;
            backwards = false;
            forAndBack = false;
        }
        public void setBackwards()
        {
            looping = false;
            forwards = false;
            backwards = true;
            forAndBack = false;
        }
        public void setForAndBack()
        {
            looping = false;
            forwards = false;
            backwards = false;
            forAndBack = true;
        }
        internal void update(GameTime gameTime)
        {
            // Adds the Milliseconds component of the elapsed span, and at most one frame step
            // happens per call. With a 250 ms interval, 240 ms stored plus a 16 ms frame gives one
            // step and leaves 6 ms.
            timeRun += gameTime.ElapsedGameTime.Milliseconds;
            if (timeRun >= timeBetweenFrames)
            {
                timeRun -= timeBetweenFrames;
                if (looping)
                {
                    // Looping wraps from the last index to 0. With an empty frameList neither
                    // branch matches, so the frame stays put.
                    if (currentFrame < frameList.Count - 1)
                    {
                        currentFrame++;
                    }
                    else if (currentFrame == frameList.Count - 1)
                    {
                        currentFrame = 0;
                    }
                }
                // Forward and backward playback stop on the last and first frame instead of
                // wrapping.
                if (forwards)
                {
                    if (currentFrame < frameList.Count - 1)
                    {
                        currentFrame++;
                    }
                }
                if (backwards)
                {
                    if (currentFrame > 0)
                    {
                        currentFrame--;
                    }
                }
                if (forAndBack)
                {
                }
            }
        }
        public Rectangle getRectangle()
        {
            // frameList values are 1-based, so a value of 1 selects rectList[0]. currentFrame must
            // lie within frameList.
            return rectList[frameList[currentFrame] - 1];
        }
    }
}
