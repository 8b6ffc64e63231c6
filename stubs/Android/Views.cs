// Stand-in for Android on the desktop: Android.Views and Android.Widget. Views keep their state
// (visibility, system UI flags, children); the desktop window draws only the game.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public class View
    {
        public ViewStates Visibility { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public void AddView(View child)
        {
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class Window
    {
        public View DecorView { get; } = new View();
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [System.Flags]
    public enum GravityFlags
    {
        Center = 17,
        Bottom = 80
    }

    [System.Flags]
    public enum SystemUiFlags
    {
        LowProfile = 1,
        HideNavigation = 2,
        Fullscreen = 4,
        ImmersiveSticky = 4096
    }

    // A bit mask of SystemUiFlags values, as Android keeps it.
    public enum StatusBarVisibility
    {
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
        {
        }

        public GravityFlags HorizontalGravity { get; private set; }
        public GravityFlags VerticalGravity { get; private set; }

        public void SetHorizontalGravity(GravityFlags gravity)
        {
            HorizontalGravity = gravity;
        }

        public void SetVerticalGravity(GravityFlags gravity)
        {
            VerticalGravity = gravity;
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
