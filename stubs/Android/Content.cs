// Stand-in for Android on the desktop: Android.Content (context, intents, dialog callbacks) and
// Android.Content.PM (package manager and the manifest enums, with Android's values).
using System;
using System.Collections.Generic;
using Android.Content.PM;

namespace Android.Content
{
    public class Context
    {
        public string PackageName
        {
            // A fixed name, unlike Android, which gives the installed app's package name.
            get { return "com.pipepuzzle.game"; }
        }

        public Context ApplicationContext
        {
            // Gives the same object back, whereas Android gives the one application-wide context.
            get { return this; }
        }

        public PackageManager PackageManager { get; } = new PackageManager();
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        private const string ActionChooser = "android.intent.action.CHOOSER";
        private const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly string action;
        private readonly Android.Net.Uri data;
        private string type;
        private Intent target;
        private readonly List<string> extras = new List<string>();

        public Intent(string action)
        {
            this.action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            this.action = action;
            data = uri;
        }

        public void SetType(string type)
        {
            this.type = type;
        }

        public void PutExtra(string name, string value)
        {
            // Extras go into a list, so a repeated name adds a second entry, where Android
            // replaces the earlier value.
            extras.Add(name + ": " + value);
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraTitle, title);
            chooser.target = target;
            return chooser;
        }

        // Action, URI and type on one line, then one line per extra, then a chooser's target.
        public override string ToString()
        {
            string text = action;
            if (data != null)
            {
                text += " " + data;
            }
            if (type != null)
            {
                text += " (" + type + ")";
            }
            foreach (string extra in extras)
            {
                text += "\n  " + extra;
            }
            if (target != null)
            {
                text += "\n  target: " + target.ToString().Replace("\n", "\n  ");
            }
            return text;
        }
    }

    public interface IDialogInterface
    {
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        // The desktop handles every intent itself (Activity.StartActivity prints it).
        public IList<Intent> QueryIntentActivities(Intent intent, int flags)
        {
            // Android returns ResolveInfo entries instead, and may return none.
            return new List<Intent> { intent };
        }
    }

    public enum LaunchMode
    {
        SingleInstance = 3
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
