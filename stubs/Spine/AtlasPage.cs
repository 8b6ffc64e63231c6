// Stand-in for the Spine runtime's AtlasPage: src/Spine/TextureLoader.cs names the type, nothing uses it.
namespace Spine
{
    public class AtlasPage
    {
    }
}
