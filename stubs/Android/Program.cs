// Stand-in for Android on the desktop: the start. Android creates the launcher activity and calls
// its OnCreate; that is all this Main does.
namespace Android
{
    public static class Program
    {
        static void Main()
        {
            Android.App.Activity.Launch(new Shared.Activity1());
        }
    }
}
