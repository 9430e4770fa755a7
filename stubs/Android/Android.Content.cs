// Stands in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res bindings. Assets are
// read from the Assets folder next to the program (the APK's assets), files live under
// ActivityThread.DataDirectory on this machine.
using Android.App;
using Android.Content.Res;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";

        protected Context() { }

        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context ApplicationContext => Android.App.Application.Context;

        public AssetManager Assets { get; } = new AssetManager();

        public Resources Resources => Resources.Current;

        public string PackageName => ActivityThread.PackageName;

        public Java.IO.File GetExternalFilesDir(string type)
        {
            var path = type == null ? Path.Combine(ActivityThread.DataDirectory, "files") : Path.Combine(ActivityThread.DataDirectory, "files", type);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        /// <summary>
        /// Any name but the layout inflater service gives null in this stub, unlike Android, which
        /// returns the matching system service.
        /// </summary>
        public object GetSystemService(string name) => name == LayoutInflaterService ? new LayoutInflater(this) : null;

        /// <summary>
        /// Never throws ActivityNotFoundException here, because an intent without a component is
        /// only recorded in ActivityThread.ExternalIntents; Android throws when nothing handles it.
        /// </summary>
        public void StartActivity(Intent intent) => ActivityThread.StartActivity(intent);

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ReorderToFront = 0x20000,
        NewDocument = 0x80000,
        NewTask = 0x10000000,
        NoHistory = 0x40000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        private readonly HashSet<string> categories = new HashSet<string>();

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        /// <summary>
        /// The context is ignored here; Android takes the component's package from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public Type Component { get; }

        public Android.Net.Uri Data { get; private set; }

        public string DataString => Data?.ToString();

        public string MimeType { get; private set; }

        public ActivityFlags Flags { get; private set; }

        private readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            categories.Add(category);
            return this;
        }

        public bool HasCategory(string category) => categories.Contains(category);

        /// <summary>
        /// Keeps any MIME type set before, unlike Android, whose setData clears it.
        /// </summary>
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            MimeType = type;
            return this;
        }

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            extras[name] = value;
            return this;
        }

        /// <summary>
        /// The title is dropped here, unlike Android, which stores it as the chooser's title extra.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            return chooser;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2
    }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public class Resources : Java.Lang.Object
    {
        internal static Resources Current { get; } = new Resources();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public Configuration Configuration { get; internal set; } = new Configuration();
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(ActivityThread.ApkDirectory, "Assets", fileName));
    }
}
