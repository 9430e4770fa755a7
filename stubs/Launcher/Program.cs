// Stands in for the Android system running the app, and does only its part: it creates
// AndroidReaderApplication and starts SplashActivity, which starts MainActivity (OnCreate, OnResume).
// Each line read is handed to the page's JavaScript bridge as the page would post it
// (window.Native.Post(line)); what the app sends to the page is printed. "link <url>" delivers the URL to
// GatewayActivity as a browser would. At end of input MainActivity is paused, stopped and destroyed.
using Android.App;
using Android.Content;
using RALROZA.AndroidReader;
using RALROZA.AndroidReader.Activities;
using RALROZA.AndroidReader.Src.Activities;

ActivityThread.CreateApplication<AndroidReaderApplication>();
ActivityThread.StartActivity(new Intent(Application.Context, typeof(SplashActivity)));
ActivityThread.WaitForIdle();

var main = MainActivity.Instance;
main.MainBrowser.JavascriptEvaluated += Console.WriteLine;
Console.WriteLine("loaded " + string.Join(", ", main.MainBrowser.Loaded));

string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.StartsWith("link "))
    {
        var link = new Intent(Application.Context, typeof(GatewayActivity)) { Action = Intent.ActionView };
        ActivityThread.StartActivity(link.SetData(Android.Net.Uri.Parse(line.Substring(5).Trim())).AddCategory(Intent.CategoryBrowsable));
        ActivityThread.WaitForIdle();
    }
    else if (line.Trim().Length > 0)
    {
        main.MainBrowser.CallJavascriptInterface(WebAbstractionLayer.JavascriptInterfaceName, "Post", line);
    }
}

ActivityThread.Finish(main);
ActivityThread.WaitForIdle();
