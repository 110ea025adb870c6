/*
 * Describes a fixed 96×48 launch area: its corners, the angle range for the launch arrow and which
 * way it faces. Its collision box is narrower than the drawn rectangle.
 */
using Microsoft.Xna.Framework;
namespace Calrevel
{
    class BirdRunway
    {
        public Vector2 mTopLeft;
        public Vector2 mBottomRight;
        float mH;
        public double mThetaMax;
        public double mThetaMin;
        public Rectangle mRectangle;
        public BoundingBox mBox;

        public bool mHasWoman;
        public bool forwardFacing;

        public BirdRunway(Vector2 topLeft, double thetaMax, double thetaMin, bool forFacing)
        {
            mTopLeft = topLeft;
            mBottomRight = topLeft + new Vector2(96, 48);
            mThetaMax = thetaMax;
            mThetaMin = thetaMin;
            mRectangle = new Rectangle((int)topLeft.X, (int)topLeft.Y, (int)(mBottomRight.X - topLeft.X), (int)(mBottomRight.Y - topLeft.Y));
            mHasWoman = false;
            Vector3 position = new Vector3(mTopLeft, 0);
            Vector3 maxs = new Vector3(mBottomRight, 0);
            // The box is inset 20 pixels on each side, so it spans only the middle 56 pixels of
            // the 96-pixel width.
            position.X += 20;
            maxs.X -= 20;
            mBox = new BoundingBox(position, maxs);
            forwardFacing = forFacing;
        }
    }
}
