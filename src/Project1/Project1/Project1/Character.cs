/*
 * Base for animated sprites. It holds one sprite sheet, a list of animations with a name-to-index
 * dictionary, and the index of the one playing. UpdateAnimation advances that animation and copies
 * its current frame rectangle into currentRect.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace Calrevel
{
    abstract class Character
    {

        public Rectangle currentRect, posRect;
        public Texture2D spriteSheet;
        public List<Animation> animationList;
        public Dictionary<string, int> animationDict;//this dictionary knows what animations are in the list by name associated with numbers 
        /// <summary>
        /// Index into animationList. It starts at 0, so at least one animation must be added before
        /// UpdateAnimation runs, or the List indexer throws.
        /// </summary>
        protected int currentAnimation;
        public SpriteEffects spriteEffect;

        protected Character(Texture2D spritesTexture)
        {
            spriteSheet = spritesTexture;
            animationList = new List<Animation>();
            animationDict = new Dictionary<string, int>();

            currentAnimation = 0;

            spriteEffect = SpriteEffects.None;
        }

        public void UpdateAnimation(GameTime gameTime)
        {
            animationList[currentAnimation].update(gameTime);
            currentRect = animationList[currentAnimation].getRectangle();//updates the source rectangle
        }

    }
}
