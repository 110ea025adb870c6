/*
 * Walks a 24-by-24 duck sprite back and forth along a fixed horizontal stretch, flipping the
 * sprite to face its direction. Each Update first copies the current position into the draw
 * rectangle and advances the animation, and only then moves. The rectangle therefore trails the
 * true position by one call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class Duck : Character
    {
        public Vector2 pos;
        bool moveRight;

        public Duck(Vector2 p, Texture2D spriteSheet)
            :base (spriteSheet)
        {
            pos = p;   
            posRect = new Rectangle((int)pos.X, (int)pos.Y, 24, 24);
            SetDuckAnimation();
            moveRight = true;
        }

        void SetDuckAnimation()
        {
            int n = 0;
            animationDict.Add("Walk", n);
            animationList.Add(new Animation());
            animationList[n].rectList.Add(new Rectangle(0, 25, 24, 24));
            animationList[n].rectList.Add(new Rectangle(24, 25, 24, 24));
            animationList[n].rectList.Add(new Rectangle(48, 25, 24, 24));
            animationList[n].rectList.Add(new Rectangle(72, 25, 24, 24));
            animationList[n].frameList.Add(1);
            animationList[n].frameList.Add(2);
            animationList[n].frameList.Add(3);
            animationList[n].frameList.Add(4);
            animationList[n].timeBetweenFrames = 100;
        }
        public void Update(GameTime gameTime)
        {
            UpdateRectangle();
            UpdateAnimation(gameTime);
            Move(gameTime);
        }

        void Move(GameTime gameTime)
        {
            // Half a pixel per call, independent of elapsed time, so a full pass from 33 to 128
            // takes 190 calls.
            float forward = 0.5f;
            
            if (moveRight)
            {
                spriteEffect = SpriteEffects.None;
                pos.X += forward;
                // The turn-around test runs after the step, so the duck can end up half a pixel
                // past the bound. A duck placed right of 128 takes one step further right before
                // turning back.
                if (pos.X >= 128)
                {
                    moveRight = false;
                }
            }
            else
            {
                spriteEffect = SpriteEffects.FlipHorizontally;
                pos.X -= forward;
                if (pos.X <= 33)
                {
                    moveRight = true;
                }

            }
        }

        void UpdateRectangle()
        {
            posRect.X = (int)pos.X;
            posRect.Y = (int)pos.Y;
        }

    }
}
