/*
 * An axis-aligned gate region built from two corners, kept as both a collision box and a
 * rectangle. The woman turns from bird back to human when any of her edges touches it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class WomanGate
    {
        public Vector2 mTopLeft;
        public Vector2 mBottomRight;
        public BoundingBox mBox;
        public Rectangle mRect;

        public WomanGate(Vector2 topLeft, Vector2 bottomRight)
        {
            mTopLeft = topLeft;
            mBottomRight = bottomRight;
            Vector3 position = new Vector3(mTopLeft, 0);
            Vector3 maxs = new Vector3(mBottomRight, 0);
            mBox = new BoundingBox(position, maxs);
            mRect = new Rectangle((int)mTopLeft.X, (int)mTopLeft.Y, (int)(mBottomRight.X - mTopLeft.X), (int)(mBottomRight.Y - mTopLeft.Y));

        }
    }
}
