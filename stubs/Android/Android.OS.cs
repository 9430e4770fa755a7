// Stands in for Mono.Android's Android.Runtime, Android.OS, Android.Net, Android.Util, Android.Graphics and
// Android.Text bindings, plus the namespaces 001 only names in usings (Android.Graphics.Pdf, Android.Media,
// Android.Security, Android.Hardware.Usb).
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public bool Handled { get; set; }

        public Exception Exception { get; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        // Called by the stand-in's main thread when a callback throws, as the runtime does before the
        // process dies; returns whether a handler marked it handled.
        internal static bool RaiseThrowable(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, args);
            return args.Handled;
        }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public class GeneratedEnumAttribute : Attribute { }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public interface IParcelable { }

    public static class Build
    {
        public static string Device => "stand-in";
        public static string Manufacturer => "stand-in";
        public static string Model => Environment.MachineName;

        public static class VERSION
        {
            public static string Release => Environment.OSVersion.VersionString;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string value;

        private Uri(string value)
        {
            this.value = value;
        }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public static string Encode(string s) => System.Uri.EscapeDataString(s);

        public override string ToString() => value;
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Wtf(string tag, string msg)
        {
            Console.Error.WriteLine(tag + ": " + msg);
            return 0;
        }
    }

    public interface IAttributeSet { }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int HeightPixels { get; set; } = 1920;
        public int WidthPixels { get; set; } = 1080;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;

        public static Color Argb(int alpha, int red, int green, int blue) => new Color { A = (byte)alpha, R = (byte)red, G = (byte)green, B = (byte)blue };
    }

    public class Paint : Java.Lang.Object { }
}

namespace Android.Graphics.Pdf
{
    // Only named in a using; the namespace needs one type to exist.
    public class PdfRenderer : Java.Lang.Object { }
}

namespace Android.Media
{
    // Only named in a using; the namespace needs one type to exist.
    public class MediaPlayer : Java.Lang.Object { }
}

namespace Android.Security
{
    // Only named in a using; the namespace needs one type to exist.
    public static class KeyChain { }
}

namespace Android.Hardware.Usb
{
    // Only named in a using; the namespace needs one type to exist.
    public class UsbManager : Java.Lang.Object { }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1,
        TextVariationPassword = 128
    }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}
