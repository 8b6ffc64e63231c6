// Stand-in for MonoGame.Extended (not served by any registry here): src files import these namespaces
// but use nothing from them, so each only needs to exist.
namespace MonoGame.Extended.Screens
{
    internal class Placeholder
    {
    }
}

namespace MonoGame.Extended.Shapes
{
    internal class Placeholder
    {
    }
}

namespace MonoGame.Extended.TextureAtlases
{
    internal class Placeholder
    {
    }
}
