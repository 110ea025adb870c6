/*
 * A 24×24 switch with a full-height box and rectangle, plus a half-height pair covering only its
 * lower 12 pixels. It also keeps a list of MovingTerrain pieces, which Update advances one after
 * another.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Calrevel
{
    class Switch
    {
        public bool pressed;
        public bool intersecting;
        public BoundingBox boxFull;
        public BoundingBox boxHalf;
        public Texture2D texture;
        public Rectangle rectFull;
        public Rectangle rectHalf;
        public Vector2 pos;
        public List<MovingTerrain> terrainList;

        public Switch(Vector2 Pos, Texture2D text)
        {
            terrainList = new List<MovingTerrain>();
            pressed = false;
            pos = Pos;
            texture = text;
            Vector3 position = new Vector3(pos, 0);
            Vector3 maxs = new Vector3(pos + new Vector2(24, 24), 0);
            // The half box starts 12 pixels down and ends at the same bottom-right corner as the
            // full box, so both share a bottom edge.
            Vector3 pos2 = new Vector3(pos + new Vector2(0, 12), 0);
            Vector3 maxs2 = new Vector3(pos + new Vector2(24, 24), 0);

            boxFull = new BoundingBox(position, maxs);
            boxHalf = new BoundingBox(pos2, maxs2);

            rectFull = new Rectangle((int)pos.X, (int)pos.Y, 24, 24);
            rectHalf = new Rectangle((int)pos.X, (int)pos.Y + 12, 24, 12);
        }

        public void Update()
        {
            foreach (MovingTerrain terrain in terrainList)
            {
                terrain.Update();
            }
        }
    }

}
