using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    ///<summary>
    /// Derived class of Character class describes a bird (or more accurately, bird faery) that travels on a figure-eight pattern.
    /// It is supposed to appear at particular times (keep track of this within its own class), then move off. 
    ///</summary>
    class BirdFaery : Character
    {

        public Vector2 pos;
        double omega = 0.001;
        long count;
        public long eventCountdown;//number of milliseconds the faery stays alive before disappearing
        private FaeryEvent lastEvent;
        public List<FaeryEvent> eventsList;
        public float normalizedVoiceVolume;
        

        public BirdFaery(Vector2 p, Texture2D spriteSheet)
            : base(spriteSheet)
        {
            eventsList = new List<FaeryEvent>();
            pos = p;
            eventCountdown = 0;//render this faery not active
            count = 0;
            posRect = new Rectangle((int)pos.X, (int)pos.Y, 72, 48);
            SetBirdFaeryAnimation();
            normalizedVoiceVolume = 0.9f;
            lastEvent = new FaeryEvent();
        }

        void SetBirdFaeryAnimation()
        {
            int n = 0;
            animationDict.Add("Flap", n);
            animationList.Add(new Animation());
            animationList[n].rectList.Add(new Rectangle(0, 0, 72, 48));
            animationList[n].rectList.Add(new Rectangle(72, 0, 72, 48));
            animationList[n].rectList.Add(new Rectangle(144, 0, 72, 48));
            animationList[n].rectList.Add(new Rectangle(216, 0, 72, 48));
            animationList[n].rectList.Add(new Rectangle(288, 0, 72, 48));
            animationList[n].rectList.Add(new Rectangle(360, 0, 72, 48));
            animationList[n].frameList.Add(1);
            animationList[n].frameList.Add(2);
            animationList[n].frameList.Add(3);
            animationList[n].frameList.Add(2);
            animationList[n].frameList.Add(1);
            animationList[n].frameList.Add(4);
            animationList[n].frameList.Add(5);
            animationList[n].frameList.Add(6);
            animationList[n].frameList.Add(5);
            animationList[n].frameList.Add(4);
            animationList[n].timeBetweenFrames = 100;
        }

        public void Update(GameTime gameTime)
        {
            UpdateRectangle();
            UpdateAnimation(gameTime);
            
            if(eventCountdown>0)
                MoveAbout(gameTime);
            else 
             pos.Y = -100; //put the faery off-screen
        }

        void MoveAbout(GameTime gameTime)
        {
            eventCountdown -= gameTime.ElapsedGameTime.Milliseconds;
            count += gameTime.ElapsedGameTime.Milliseconds;
            pos.X = (float)(640 - 300 * Math.Sin(omega * count));
            pos.Y = (float)(100 - 50 * Math.Sin(2 * omega * count));
        }

        void UpdateRectangle()
        {
            posRect.X = (int)pos.X;
            posRect.Y = (int)pos.Y;
        }
        public void Appear(long duration)
        {
            count = 0;
            eventCountdown = duration;
        }
        /// <summary>
        /// This function loops across the list of events (stored as FaeryEvent) in the current level and
        /// determines whether the event should trigger the faery to appear.
        /// </summary>
        /// <param name="man"> X position of man </param>
        /// <param name="woman"> X position of woman </param>
        public void checkForEvent(float man, float woman)
        {
            foreach (FaeryEvent e in eventsList)
            {
                if (!e.played)
                {
                    if ((man > e.triggerX) && (woman > e.triggerX))
                    {
                        if (eventCountdown <= 0)
                        {
                            e.voice.Play(normalizedVoiceVolume, 0, 0);
                            e.played = true;
                            lastEvent = e;
                            Appear(e.duration);
                        }

                    }

                }
            }
        }
        public void playLastEvent()
        {
            if (!(lastEvent.triggerX == 0))
            {
                lastEvent.voice.Play(normalizedVoiceVolume, 0, 0);
                Appear(lastEvent.duration);
            }
        }


    }
}
