// Stand-in for Android on the desktop: Android.App (the activity, its manifest attribute and
// alert dialogs). Dialogs are shown on standard output and answered with one line of input.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        public Window Window { get; } = new Window();

        /// <summary>
        /// What Android does when it starts the activity: calls its OnCreate with no saved state.
        /// </summary>
        public static void Launch(Activity activity)
        {
            activity.OnCreate(null);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnPostResume()
        {
        }

        // The desktop window shows only the game, so views handed over are not drawn.
        public virtual void SetContentView(View view)
        {
        }

        public void AddContentView(View view, ViewGroup.LayoutParams layoutParams)
        {
            Window.DecorView.AddView(view);
        }

        // The desktop has one thread for the game and the "UI".
        public void RunOnUiThread(Action action)
        {
            action();
        }

        private bool away;

        /// <summary>
        /// Prints what would be opened and pauses the activity; the user comes back from the other
        /// app while the game goes on, so ReturnToApp resumes it at the game's next frame.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Console.WriteLine("StartActivity: " + intent);
            OnPause();
            away = true;
        }

        internal void ReturnToApp()
        {
            if (away)
            {
                away = false;
                OnResume();
                OnPostResume();
            }
        }

        // AndroidGameActivity's override ends the game on the desktop.
        public virtual bool MoveTaskToBack(bool nonRoot)
        {
            return true;
        }
    }

    public class AlertDialog
    {
        public class Builder
        {
            private string title;
            private string message;
            private string positiveText;
            private string negativeText;
            private EventHandler<DialogClickEventArgs> positive;
            private EventHandler<DialogClickEventArgs> negative;

            public Builder(Context context)
            {
            }

            public void SetTitle(string title)
            {
                this.title = title;
            }

            public void SetMessage(string message)
            {
                this.message = message;
            }

            public void SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                positiveText = text;
                positive = handler;
            }

            public void SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                negativeText = text;
                negative = handler;
            }

            // The game's dialogs are all not cancelable; one closed with no choice does nothing.
            public void SetCancelable(bool cancelable)
            {
            }

            public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
            {
            }

            /// <summary>
            /// Prints the dialog and reads one line: "1" presses the positive button, "2" the
            /// negative one; anything else (empty line, end of input) closes it with no choice.
            /// </summary>
            public void Show()
            {
                Console.WriteLine("Dialog: " + title);
                if (message != null)
                {
                    Console.WriteLine(message);
                }
                if (positive != null)
                {
                    Console.WriteLine("1) " + positiveText);
                }
                if (negative != null)
                {
                    Console.WriteLine("2) " + negativeText);
                }

                string answer = Console.In.ReadLine();
                answer = answer == null ? "" : answer.Trim();
                if (answer == "1" && positive != null)
                {
                    positive(this, new DialogClickEventArgs());
                }
                else if (answer == "2" && negative != null)
                {
                    negative(this, new DialogClickEventArgs());
                }
            }
        }
    }
}
