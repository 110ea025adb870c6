/*
 * A 108×32 terrain platform whose extents are assigned before initEdges is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class SmallHorPlat : TerrainRectangle
    {
        public SmallHorPlat(Vector2 position, Texture2D texture)
            : base(position, texture)
        {
            extents = new Vector2(108, 32);
            initEdges();
        }
    }
}
