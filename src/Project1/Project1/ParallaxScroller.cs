/*
 * Draws background layers that each scroll at their own fraction of the camera's x position and
 * repeat every 2560 pixels.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Calrevel
{
    class ParallaxScroller
    {
        public List<ParallaxLayer> layerList;

        public ParallaxScroller()
        {
            layerList = new List<ParallaxLayer>();
        }


        public void Draw(float cameraXpos, SpriteBatch spriteBatch)
        {
            Rectangle tempRect;

            foreach (ParallaxLayer pl in layerList)
            {
                tempRect = pl.rect;

                if (cameraXpos > 0)//this accounts for the camera when on the left edge
                    tempRect.X -= (int)(pl.factor * cameraXpos);

                // Wraps the offset into a 2560-pixel tile, then draws the texture twice side by
                // side so the gap is covered. With factor 0.5, camera 6000 and rect.X 0, the
                // offset is -3000, which wraps to -440, so the copies land at -440 and 2120.
                while (tempRect.X < -2560)
                {
                    tempRect.X += 2560;
                }


                spriteBatch.Draw(pl.texture, tempRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, pl.depth);
                tempRect.X += 2560;
                spriteBatch.Draw(pl.texture, tempRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, pl.depth);

            }
        }
    }
}
