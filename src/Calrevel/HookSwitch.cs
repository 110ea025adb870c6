/*
 * Models a switch at a point with a 24-pixel square hit area and a list of MovingTerrain pieces;
 * Update forwards to each piece, whatever the activation flag says.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class HookSwitch
    {
        public bool mActivated;
        public List<MovingTerrain> mTerrainList;
        public Rectangle mRect;
        public Vector2 mHookPos;

        public HookSwitch(Vector2 pos)
        {
            mActivated = false;
            mTerrainList = new List<MovingTerrain>();
            mHookPos = pos;
            // The box starts 6 pixels up and left of the point, so (100,50) gives (94,44) to
            // (118,68).
            mRect = new Rectangle((int)mHookPos.X - 6, (int)mHookPos.Y - 6,24,24);
        }

        public HookSwitch() {}

        public void Update()
        { 
            // update all connected blocks
            foreach(MovingTerrain mov in mTerrainList){
        	    mov.Update();   
            }
        }
    }
}
