// Stand-in for Android on the desktop: Android.Views and Android.Widget. Views keep their state
// (visibility, system UI flags, parent and children); the desktop window draws only the game.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public class View
    {
        private ViewStates visibility;

        public ViewStates Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                ShownMayHaveChanged();
            }
        }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public ViewGroup Parent { get; internal set; }

        internal bool isWindowRoot;

        /// <summary>
        /// As Android's isShown: visible, and so is each group up to the window it is attached to.
        /// </summary>
        public bool IsShown
        {
            get { return Visibility == ViewStates.Visible && (isWindowRoot || (Parent != null && Parent.IsShown)); }
        }

        // Called when the view's visibility, or its parent's, or its parent itself changes.
        internal virtual void ShownMayHaveChanged()
        {
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public void AddView(View child)
        {
            children.Add(child);
            child.Parent = this;
            child.ShownMayHaveChanged();
        }

        public void RemoveAllViews()
        {
            foreach (View child in children)
            {
                child.Parent = null;
                child.ShownMayHaveChanged();
            }
            children.Clear();
        }

        internal override void ShownMayHaveChanged()
        {
            foreach (View child in children)
            {
                child.ShownMayHaveChanged();
            }
        }

        public class LayoutParams
        {
            public const int MatchParent = -1;

            public LayoutParams(int width, int height)
            {
            }
        }
    }

    public class Window
    {
        // The window's root; content views are added to it.
        public ViewGroup DecorView { get; } = new ViewGroup { isWindowRoot = true };
    }

    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4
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

        // The banner's place on the phone's screen; the desktop window draws only the game.
        public void SetHorizontalGravity(GravityFlags gravity)
        {
        }

        public void SetVerticalGravity(GravityFlags gravity)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}
