/*
 * A 96-pixel enemy that walks back and forth between x 200 and 1050, pausing 2000 ms at each end,
 * until Eat stops it. Update advances the animation, rebuilds posRect and box from pos, then runs
 * a state machine of roar (waiting), moveRight and moveLeft. Reset returns it to its starting
 * position and waiting state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Calrevel
{
    class TRex : Character
    {
        public Vector2 pos;
        private Vector2 resetPos;
        public BoundingBox box;
        /// <summary>
        /// Milliseconds left in the current pause; Update counts it down only while it is positive.
        /// </summary>
        private long count;
        public bool roar;
        public bool prevRoar;
        private bool moveRight;
        private bool moveLeft;
        /// <summary>
        /// Set by Eat. While true, Update still refreshes the animation and bounds but skips all
        /// movement.
        /// </summary>
        private bool muffin;
        private float moveRate;


        public TRex(Vector2 Pos, Texture2D spriteSheet) : base(spriteSheet)
        {
            pos = Pos;
            resetPos = pos;
            count = 0;
            roar = true;
            prevRoar = roar;
            moveRight = false;
            moveLeft = false;
            muffin = false;
            spriteEffect = SpriteEffects.FlipHorizontally;
            moveRate = 5.0f;
        }

        public void Update(GameTime gameTime)
        {
            // Records roar as it was before this Update changes it.
            prevRoar = roar;
            UpdateAnimation(gameTime);
            posRect = new Rectangle((int)pos.X, (int)pos.Y, 96, 96);
            Vector3 Min = new Vector3(pos, 0);
            Vector3 Max = new Vector3(pos.X + 96, pos.Y + 96, 0);
            box = new BoundingBox(Min, Max);
            if (count > 0) count -= gameTime.ElapsedGameTime.Milliseconds;


            if (!muffin)
            {
                if (roar)
                {
                    // When a pause runs out, the side of x 600 picks the direction: from x 300 it
                    // walks right, from x 700 left.
                    if (count <= 0)
                    {
                        if (pos.X < 600) moveRight = true;
                        else moveLeft = true;
                        roar = false;

                    }
                }

                if (moveRight)
                {
                    if (pos.X < 1050)
                    {
                        // Moves a fixed 5 pixels per Update call, not scaled by elapsed time.
                        // Animation index 1 plays while walking and 0 while paused.
                        pos.X += moveRate;
                        currentAnimation = 1;
                    }
                    else
                    {
                        // At x 1050 or beyond, it stops, faces the other way and starts a 2000 ms
                        // pause. The next walk goes left because pos.X is then over 600.
                        roar = true;
                        moveRight = false;
                        spriteEffect = SpriteEffects.None;
                        count = 2000;
                        currentAnimation = 0;
                    }
                }

                if (moveLeft)
                {
                    if (pos.X > 200)
                    {
                        pos.X -= moveRate;
                        currentAnimation = 1;
                    }
                    else
                    {
                        roar = true;
                        moveLeft = false;
                        spriteEffect = SpriteEffects.FlipHorizontally;
                        count = 2000;
                        currentAnimation = 0;
                    }
                }
                
            }
        }

        public void Eat()
        {
            roar = false;
            moveRight = false;
            moveLeft = false;
            muffin = true;
            currentAnimation = 0;
        }

        /// <summary>
        /// Restores the start position and waiting state with no pause pending, so the next Update
        /// picks a direction at once.
        /// </summary>
        public void Reset()
        {
            pos = resetPos;
            count = 0;
            roar = true;
            moveRight = false;
            moveLeft = false;
            muffin = false;
            spriteEffect = SpriteEffects.FlipHorizontally;
        }


    }
}
