/*
 * Bundles a background texture with its scroll factor and depth, and starts its rectangle at the
 * origin covering the full layer; nothing in this class moves or draws it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Calrevel
{
    class ParallaxLayer
    {
        public Texture2D texture;
        public Rectangle rect; //whole origianl 2560 by 720
        public float factor; //The speed the layer moves at

        public float depth;

        public ParallaxLayer(Texture2D t, float f, float d)
        {
            texture = t;
            rect = new Rectangle(0, 0, 2560, 720);
            factor = f;
            depth = d;
        }


    }
}
