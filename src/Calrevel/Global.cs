/*
 * Holds shared static state for saving: an EasyStorage asynchronous save device, null until
 * something assigns it, and a container name string.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;

namespace Calrevel
{
    class Global
    {
        // Save device
        public static IAsyncSaveDevice SaveDevice;

        /// <summary>
        /// Static and not readonly, so any code can change it.
        /// </summary>
        public static string containerName = "The_Legend_Of_Calrevel_SaveContainer0";

        public Global()
        {

        }

    }
}
