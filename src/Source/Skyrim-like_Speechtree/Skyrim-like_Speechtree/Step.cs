/*
 * Describes a rectangular platform by its top-left position and size, builds a flat z = 0 bounding
 * box from them for intersection tests plus an integer rectangle, and starts inactive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Calrevel
{
    class Step
    {
        public Texture2D texture;
        public Vector2 pos, extents;
        public BoundingBox box;
        public Rectangle rect; //used for both
        public bool active;

        public Step(Vector2 Pos, Vector2 Extents, Texture2D Text)
        {
            texture = Text;
            pos = Pos;
            extents = Extents;
            
            Vector3 vec1 = new Vector3(pos, 0);
            Vector3 vec2 = new Vector3(pos + extents, 0);

            box = new BoundingBox(vec1, vec2);
            // The int casts truncate, so a position of 10.7 becomes 10 in rect while box keeps
            // 10.7.
            rect = new Rectangle((int)pos.X, (int)pos.Y, (int)extents.X, (int)extents.Y);
            active = false;
        }
    }
}
