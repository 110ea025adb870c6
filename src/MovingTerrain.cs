/*
 * Moves a TerrainRectangle back and forth along a straight line between its starting top-left
 * corner and a given end point. The caller sets GoTowardsEndPos to pick a direction, and each
 * Update call steps one unit that way until the corner is within one unit of the target. It then
 * writes the new corner back into the shared terrain object.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    /// <summary>
    /// A terrainRectangle that can move to its endpoint.
    /// </summary>
    class MovingTerrain
    {
        public TerrainRectangle t;
        public Vector2 mStartPos;
        public Vector2 mEndPos;
        public Vector2 mMovementVector;
        public bool GoTowardsEndPos;

        Vector2 traslationVec;
        Vector2 mTopLeft;
        
        bool atStartPos;
        bool atEndPos;
        

        public MovingTerrain( Vector2 endPos, TerrainRectangle terrain)
        {
            t = terrain;
            traslationVec = t.extents;
            mTopLeft = t.pos;
            mStartPos = t.pos;
            mEndPos = endPos;
            // A unit-length direction, so each Update moves exactly one unit whatever the
            // distance; if endPos equals the start, the distance is zero and the components become
            // NaN.
            mMovementVector = (mEndPos-mStartPos)/Vector2.Distance(mStartPos, mEndPos);
            GoTowardsEndPos = false;
            atStartPos = true;
        }

        public void Update()
        {
            // Speed is per call, not per elapsed time. From (0,0) to (30,40) the platform needs
            // about fifty calls.
            if (!GoTowardsEndPos)
            {
                CheckAtStartPos();
                
                if (!atStartPos)
                {
                    mTopLeft -= mMovementVector;
                }
            }

            if (GoTowardsEndPos)
            {
                CheckAtEndPos();

                if (!atEndPos)
                {
                    mTopLeft += mMovementVector;
                }

            }
            UpdateTerrainRect();
        }


        void UpdateTerrainRect()
        {
            // Writes into the shared TerrainRectangle, then calls updateEdges, so collision code
            // reading its edges sees the moved platform.
            t.pos = mTopLeft;
            t.updateEdges();

        }

        void CheckAtEndPos()
        {
            // Arrival is tested before stepping, so movement stops within one unit of the target
            // without snapping onto it.
            float delta = 1; // handles the fact that its unlikely to be exactly at a point often.
            atEndPos = false;
            if (mEndPos.X - delta < mTopLeft.X && mTopLeft.X < mEndPos.X + delta)
            {
                if (mEndPos.Y - delta < mTopLeft.Y && mTopLeft.Y < mEndPos.Y + delta)
                {
                    atEndPos = true;
                }
            }

        }
        void CheckAtStartPos()
        {
            float delta = 1; // handles the fact that its unlikely to be exactly at a point often.
            atStartPos = false;
            if (mStartPos.X - delta < mTopLeft.X && mTopLeft.X < mStartPos.X + delta)
            {
                if (mStartPos.Y - delta < mTopLeft.Y && mTopLeft.Y < mStartPos.Y + delta)
                {
                    atStartPos = true;
                }
            }

        }
    }
}
