// Stands in for Java.Interop / Mono.Android's Java.* bindings (Java.Lang, Java.Util, Java.IO, Java.Interop,
// Java.Security): plain .NET objects, no JVM behind them.
namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object() { }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public static class JavaSystem
    {
        // The JVM's system properties: none are set on this machine (no http.proxyHost etc.).
        public static Java.Util.Properties Properties { get; } = new Java.Util.Properties();
    }
}

namespace Java.Util
{
    public class Properties : Java.Lang.Object
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public string GetProperty(string name) => values.TryGetValue(name, out var value) ? value : null;
    }

    public class Locale : Java.Lang.Object
    {
        public Locale(string language)
        {
            Language = language;
        }

        /// <summary>The device's language; a host changes it before telling the app of a configuration change.</summary>
        public static Locale Default { get; set; } = new Locale(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);

        public string Language { get; }
    }

    public class Base64 : Java.Lang.Object { }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }

        public bool SetReadable(bool readable) => System.IO.File.Exists(AbsolutePath);
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute() { }

        public ExportAttribute(string name) { }
    }
}

namespace Java.Security
{
    // Only named in a using; the namespace needs one type to exist.
    public class KeyStore : Java.Lang.Object { }
}

namespace Java.Security.Spec
{
    // Only named in a using; the namespace needs one type to exist.
    public class X509EncodedKeySpec : Java.Lang.Object { }
}
