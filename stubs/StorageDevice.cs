// Stand-in for XNA's Xbox storage device (Microsoft.Xna.Framework.Storage.StorageDevice), which MonoGame
// does not have: the game only holds a field of this type; saving goes through EasyStorage (stubs/EasyStorage.cs).
namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
    }
}
