// Stands in for Mono.Android's Android.Views and Android.Widget bindings. Views hold their state and nothing
// is drawn; LayoutInflater builds a view tree from the app's Resources/layout/*.xml, resolving ids and layouts
// through the app's generated _Microsoft.Android.Resource.Designer.ResourceConstant.
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2
    }

    [Flags]
    public enum SoftInput
    {
        AdjustResize = 0x10
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }

        /// <summary>
        /// Starts at 0 in this stub, unlike Android's View.NO_ID of -1, so FindViewById(0) matches
        /// any view without an id.
        /// </summary>
        public int Id { get; set; }

        public ViewGroup Parent { get; internal set; }

        public float TranslationZ { get; set; }

        public ViewStates Visibility { get; set; }

        public bool KeepScreenOn { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        /// <summary>
        /// Always false in this stub, unlike Android, which reports whether the view holds focus.
        /// </summary>
        public virtual bool IsFocused => false;

        /// <summary>
        /// Nothing in this stub raises Click; in Android a tap does.
        /// </summary>
        public event EventHandler Click;

        public void BringToFront() => Parent?.MoveToFront(this);

        public void SetLayerType(LayerType layerType, Android.Graphics.Paint paint) { }

        public virtual View FindViewById(int id) => Id == id ? this : null;
    }

    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// There is no check for a child that already has a parent, unlike Android, which throws
        /// IllegalStateException.
        /// </summary>
        public void AddView(View child)
        {
            children.Add(child);
            child.Parent = this;
        }

        internal void MoveToFront(View child)
        {
            children.Remove(child);
            children.Add(child);
        }

        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private const string AndroidXmlns = "http://schemas.android.com/apk/res/android";
        private readonly Context context;

        public LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Returns the inflated view even when root is given, unlike Android, which attaches it and
        /// returns root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var name = Constants("Layout").First(f => (int)f.GetValue(null) == resource).Name;
            var view = Build(XDocument.Load(LayoutFile(name)).Root);
            root?.AddView(view);
            return view;
        }

        internal View InflateDeclaring(int id)
        {
            var idName = Constants("Id").FirstOrDefault(f => (int)f.GetValue(null) == id)?.Name;
            var layout = Constants("Layout").FirstOrDefault(f => XDocument.Load(LayoutFile(f.Name)).Descendants()
                .Any(e => (string)e.Attribute(XName.Get("id", AndroidXmlns)) == "@+id/" + idName));
            return layout == null ? null : Inflate((int)layout.GetValue(null), null);
        }

        private static string LayoutFile(string name) => Path.Combine(ActivityThread.ApkDirectory, "Resources", "layout", name + ".xml");

        private static IEnumerable<FieldInfo> Constants(string kind) => AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType("_Microsoft.Android.Resource.Designer.ResourceConstant+" + kind))
            .First(t => t != null).GetFields(BindingFlags.Public | BindingFlags.Static);

        private View Build(XElement element)
        {
            var typeName = element.Name.LocalName.Split('.').Last();
            var type = typeof(View).Assembly.GetTypes().First(t => t.Name == typeName && typeof(View).IsAssignableFrom(t));
            // Uses the one-argument constructor and reads no attribute but id and visibility,
            // unlike Android, which passes the attribute set to the two-argument constructor.
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(XName.Get("id", AndroidXmlns));
            if (id != null)
                view.Id = (int)Constants("Id").First(f => f.Name == id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            view.Visibility = (string)element.Attribute(XName.Get("visibility", AndroidXmlns)) switch
            {
                "gone" => ViewStates.Gone,
                "invisible" => ViewStates.Invisible,
                _ => ViewStates.Visible
            };
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }

        public string Hint { get; set; }

        public float LetterSpacing { get; set; }

        public Android.Text.InputTypes InputType { get; set; }

        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }

        public void SetSingleLine(bool singleLine) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }

        public MediaController(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public MediaController(Context context, bool useFastForward) : base(context) { }

        protected MediaController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SetAnchorView(View view) { }

        public virtual void Show(int timeout) { }
    }

    public class VideoView : View
    {
        public VideoView(Context context) : base(context) { }

        public string VideoPath { get; private set; }

        public void SetMediaController(MediaController controller) { }

        public void SetVideoPath(string path) => VideoPath = path;

        public void Start() { }
    }
}
