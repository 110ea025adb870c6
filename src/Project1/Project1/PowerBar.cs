using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Calrevel
{
    class PowerBar
    {
        public Vector2 mScreenPos;
        public float mMaxStrength, mMaxStrengthScale, mReleaseStrength;
        public Rectangle mMaxRectangle, mReleaseRectangle;
        public Texture2D texture;
        int rectHeight = 20;

        // every character on the screen will have a powerbar.  
        //This will be a bar that will show the strength of the jump.

        public PowerBar()
        {
            mScreenPos = Vector2.Zero;
            mMaxStrength = 0;
            mMaxStrengthScale = 0;
            mReleaseStrength = 0;
            mMaxRectangle = new Rectangle();
            mReleaseRectangle = new Rectangle();
        }


        public PowerBar(Vector2 screenPos, float maxStrength, float maxStrengthScale, Texture2D tex)
        {
            texture = tex;
            mScreenPos = screenPos;//where the bar gets drawn on the screen
            mMaxStrength = maxStrength;//the max strength
            mMaxStrengthScale = maxStrengthScale;//the max strength scaled so that it is as wide as the image
            mReleaseStrength = 0;//number that increases relative to the keyboard timer
            mMaxRectangle = new Rectangle();//rectangle scaled for the max stength
            mReleaseRectangle = new Rectangle();//rectangle increasing depending on the release strength
            UpdateRectangles();
        }

        public void UpdateRectangles()
        {
            mMaxRectangle = new Rectangle((int)mScreenPos.X, (int)mScreenPos.Y, (int)(mMaxStrength * mMaxStrengthScale), rectHeight);
            mReleaseRectangle = new Rectangle((int)mScreenPos.X, (int)mScreenPos.Y, (int)(mReleaseStrength * mMaxStrengthScale), rectHeight);
        }

    }


}
