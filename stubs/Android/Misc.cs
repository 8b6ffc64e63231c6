// Stand-in for Android on the desktop: Android.OS, Android.Net, Java.Lang, and the namespaces
// the game only imports (Android.Runtime, Android.Graphics, Java.Interop).
namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.Net
{
    public class Uri
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Runtime
{
    // Only imported by the game; nothing from it is used.
    internal static class ImportedOnly
    {
    }
}

namespace Android.Graphics
{
    // Only imported by the game; nothing from it is used.
    internal static class ImportedOnly
    {
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.Interop
{
    // Only imported by the game; nothing from it is used.
    internal static class ImportedOnly
    {
    }
}
