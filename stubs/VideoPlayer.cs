// Stand-in for XNA's VideoPlayer, whose MonoGame DesktopGL constructor throws NotImplementedException.
// It plays nothing: it is always stopped and gives no texture.
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Calrevel
{
    class VideoPlayer
    {
        public MediaState State
        {
            get { return MediaState.Stopped; }
        }

        public Texture2D GetTexture()
        {
            return null;
        }

        public void Play(Video video)
        {
        }

        public void Stop()
        {
        }
    }
}
