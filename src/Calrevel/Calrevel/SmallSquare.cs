/*
 * A 32×32 terrain block whose extents are assigned before initEdges is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class SmallSquare : TerrainRectangle
    {
        public SmallSquare(Vector2 position, Texture2D texture)
            : base(position, texture)
        {
            extents = new Vector2(32, 32);
            initEdges();
        }
    }
}
