/*
 * A terrain rectangle that is always 32 wide and 108 tall. Extents are set before initEdges runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class SmallVertPlat : TerrainRectangle
    {
        public SmallVertPlat(Vector2 position, Texture2D texture)
            :base(position, texture)
        {
            extents = new Vector2(32, 108);
            initEdges();
        }


    }
}
