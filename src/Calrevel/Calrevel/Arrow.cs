/*
 * Holds the aiming arrow's position, its fixed 60×20 size, color, texture and angle in radians.
 * Helpers rebuild its rectangle from the position and keep the angle within one turn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class Arrow
    {
        public Vector2 mPosition;
        public Vector2 mOrigin;
        public Rectangle mRectangle;
        public Color mColor;
        public double mTheta;

        public int mWidth;
        public int mHeight;
        
        public Texture2D texture;

        public Arrow(double theta, Color color, Texture2D Texture)
        {
            texture = Texture;
            mPosition = Vector2.Zero;
            mWidth = 60;
            mHeight = 20;
            mTheta = theta;
            mColor = color;
            mRectangle = new Rectangle();
            mOrigin = Vector2.Zero;
            UpdateOrigin();
            UpdateRectangle();
        }

        public void UpdateRectangle()
        {
            mRectangle = new Rectangle((int)mPosition.X, (int)mPosition.Y, mWidth, mHeight);
        }

        /// <summary>
        /// Wraps the angle once into [0, 2π), so -0.1 becomes about 6.18, and anything under 0.0001
        /// snaps to 0. A value more than one turn out of range is shifted only once.
        /// </summary>
        public void UpdateTheta()
        {
            if (mTheta < 0)
            {
                mTheta = 2 * Math.PI + mTheta;
            }
            if (mTheta >= 2 * Math.PI)
            {
                mTheta = mTheta -= 2 * Math.PI;
            }
            if (mTheta < 0.0001)
            {
                mTheta = 0;
            }
        }

        public void UpdateOrigin()
        {
            // The origin sits on the left edge, halfway down the 20-pixel height.
            mOrigin = new Vector2(0, 10);
        }
    }
}
