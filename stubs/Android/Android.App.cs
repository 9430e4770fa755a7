// Stands in for Mono.Android's Android.App bindings and for the part of the Android framework that runs an
// app (ActivityThread: the main thread, the activity lifecycle, the package's manifest and data folder).
// The host (stubs/Launcher or a test) uses ActivityThread to do what Android does; the app sees only the
// Android API.
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Application : Context
    {
        public Application() { }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static Context Context { get; internal set; }

        public virtual void OnCreate() { }

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
    }

    public class Activity : Context
    {
        private View contentView;

        public ActionBar ActionBar { get; } = new ActionBar();

        public Intent Intent { get; set; }

        public LayoutInflater LayoutInflater => new LayoutInflater(this);

        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnStop() { }

        protected virtual void OnDestroy() { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        internal void PerformResume() => OnResume();

        internal void PerformPause() => OnPause();

        internal void PerformStop() => OnStop();

        internal void PerformDestroy() => OnDestroy();

        public void SetContentView(int layoutResID) => contentView = LayoutInflater.Inflate(layoutResID, null);

        /// <summary>
        /// Views come from the activity's layout. OperatingSystem.IsAndroidVersionAtLeast is false on this
        /// machine, so an activity that never called SetContentView gets the layout declaring the id.
        /// </summary>
        public T FindViewById<T>(int id) where T : View
        {
            contentView ??= LayoutInflater.InflateDeclaring(id);
            return contentView?.FindViewById(id) as T;
        }

        public void RunOnUiThread(Action action) => ActivityThread.Post(action);

        public void Finish() => IsFinishing = true;

        public void FinishAffinity() => Finish();
    }

    public class ActionBar : Java.Lang.Object
    {
        public void Hide() { }
    }

    public class Dialog : Java.Lang.Object
    {
        public void SetCancelable(bool flag) { }

        public void Show() { }
    }

    public class AlertDialog : Dialog
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }

            public Builder SetTitle(string title) => this;

            public Builder SetView(View view) => this;

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => this;

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => this;

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => this;

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => this;

            public AlertDialog Create() => new AlertDialog();
        }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool Exported { get; set; }
        public bool HardwareAccelerated { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }

        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public bool AutoVerify { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
    }

    /// <summary>
    /// The Android side of a running app: one main (UI) thread working through a queue, the activities
    /// it has started, and the intents handed to other apps.
    /// </summary>
    public static class ActivityThread
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private static readonly Thread main = new Thread(Loop) { IsBackground = true, Name = "main" };
        private static Exception crash;
        private static int pending;

        static ActivityThread()
        {
            main.Start();
        }

        /// <summary>Folder of the installed package (its Assets and Resources folders).</summary>
        public static string ApkDirectory { get; set; } = AppContext.BaseDirectory;

        public static string PackageName => (string)XDocument.Load(Path.Combine(ApkDirectory, "AndroidManifest.xml")).Root.Attribute("package");

        /// <summary>The app's data folder on this machine (external files, secure storage).</summary>
        public static string DataDirectory { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "android-stand-in", PackageName);

        public static List<Activity> Activities { get; } = new List<Activity>();

        /// <summary>Intents no activity of this app takes, as handed to other apps (browser, viewers).</summary>
        public static List<Intent> ExternalIntents { get; } = new List<Intent>();

        public static bool IsMainThread => Thread.CurrentThread == main;

        private static void Loop()
        {
            foreach (var action in queue.GetConsumingEnumerable())
            {
                action();
                Interlocked.Decrement(ref pending);
            }
        }

        private static void Enqueue(Action action)
        {
            Interlocked.Increment(ref pending);
            queue.Add(action);
        }

        internal static void Post(Action action)
        {
            if (IsMainThread)
                action();
            else
                Enqueue(() => Guard(action));
        }

        /// <summary>Runs the action on the main thread and waits for it; an exception it throws is rethrown.</summary>
        public static void Run(Action action)
        {
            if (IsMainThread)
            {
                action();
                return;
            }
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Enqueue(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            error?.Throw();
        }

        /// <summary>Waits until the main thread has nothing left to do; rethrows what crashed the app.</summary>
        public static void WaitForIdle()
        {
            while (Volatile.Read(ref pending) > 0)
                Thread.Sleep(10);
            var error = Interlocked.Exchange(ref crash, null);
            if (error != null)
                ExceptionDispatchInfo.Throw(error);
        }

        public static T CreateApplication<T>() where T : Application
        {
            T app = null;
            Run(() =>
            {
                app = (T)Activator.CreateInstance(typeof(T), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                Application.Context = app;
                app.OnCreate();
            });
            return app;
        }

        public static void ChangeConfiguration(Android.Content.Res.Configuration newConfig)
        {
            Run(() =>
            {
                Android.Content.Res.Resources.Current.Configuration = newConfig;
                ((Application)Application.Context).OnConfigurationChanged(newConfig);
            });
        }

        /// <summary>Starts the intent's activity after the current callback, as Android does.</summary>
        public static void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                lock (ExternalIntents)
                    ExternalIntents.Add(intent);
                return;
            }
            lock (Activities)
                if (intent.Flags.HasFlag(ActivityFlags.ReorderToFront) && Activities.Any(a => a.GetType() == intent.Component))
                    return;
            Enqueue(() => Guard(() => Launch(intent)));
        }

        private static void Launch(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            lock (Activities)
                Activities.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
                Destroy(activity);
            else
                activity.PerformResume();
        }

        /// <summary>Pauses, stops and destroys the activity, as when the user leaves the app.</summary>
        public static void Finish(Activity activity)
        {
            Run(() =>
            {
                activity.PerformPause();
                activity.PerformStop();
                Destroy(activity);
            });
        }

        private static void Destroy(Activity activity)
        {
            activity.PerformDestroy();
            lock (Activities)
                Activities.Remove(activity);
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (!AndroidEnvironment.RaiseThrowable(e))
                    crash ??= e;
            }
        }
    }
}
