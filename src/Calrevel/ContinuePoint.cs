/*
 * Holds a rectangular trigger area given by two corners, stored both as a flat BoundingBox at
 * depth zero and as an integer Rectangle, plus an activation flag that starts false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class ContinuePoint
    {
        public Vector2 mTopLeft;
        public Vector2 mBottomRight;

        public BoundingBox mBox;
	    public Rectangle   mRect;

	    public bool	    mActivated;


	    /** Constructor */
	    public ContinuePoint(Vector2 topLeft, Vector2 bottomRight)
	    {
            mTopLeft = topLeft;
            mBottomRight = bottomRight;
            Vector3 minChk = new Vector3(mTopLeft, 0);
            Vector3 maxChk = new Vector3(mBottomRight, 0);
            mBox = new BoundingBox(minChk, maxChk);
            // Width and height are truncated corner differences, e.g. corners (10.5,0) and
            // (30.2,20) give X 10 and width 19.
            mRect = new Rectangle((int)mTopLeft.X, (int)mTopLeft.Y, (int)(bottomRight.X - mTopLeft.X), (int)(mBottomRight.Y - mTopLeft.Y));
	        mActivated = false;
	    }

        public ContinuePoint(){}
    }
}
