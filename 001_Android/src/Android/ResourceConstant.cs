// Resource ids of Resources/ (what the Android build generates from them).
namespace _Microsoft.Android.Resource.Designer
{
    public class ResourceConstant
    {
        public class Id
        {
            public const int btnBackWebClose = 0x7f080001;
            public const int mainLayoutRoot = 0x7f080002;
            public const int videoViewMedia = 0x7f080003;
            public const int webViewMain = 0x7f080004;
            public const int webViewMedia = 0x7f080005;
        }

        public class Layout
        {
            public const int main_activity = 0x7f0b0001;
        }
    }
}
