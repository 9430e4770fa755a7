/*
 * Entry point for links with the app's custom scheme. It brings MainActivity forward, hands the
 * incoming intent to LinkConnector and finishes straight away. MainActivity either receives the
 * link through the UrlReceived event or reads LastUrlReceived once it wires up linking.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Usb;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RALROZA.AndroidReader.Activities;
using RALROZA.AndroidReader.Src.Utils;
using RALROZA.Common;
using Common.Communication;
using Common.StoreFront;
using RALROZA.Controllers.DTO;
using RALROZA.Controllers.DTO.Library;
using RALROZA.Controllers.Utilities;
using RALROZA.Utility.Enums;
using Android.BillingClient.Api;
using System.Net.Http;
using RALROZA.Interfaces;
using RALROZA.Controllers;

namespace RALROZA.AndroidReader.Src.Activities
{
    [Activity(Label = "proLibro for Obrefen", MainLauncher = false, Exported= true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
                        Categories = new[] { Android.Content.Intent.CategoryBrowsable, Android.Content.Intent.CategoryDefault },
                        DataScheme = "prolibro-obrefen",
                        AutoVerify = true)]

    public class GatewayActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.ActionBar.Hide(); 

            Intent mainActivity = new Intent(this.ApplicationContext, typeof(MainActivity));
            // ReorderToFront brings an existing MainActivity instance to the front instead of
            // stacking a new one.
            mainActivity.AddFlags(ActivityFlags.ReorderToFront);
            this.StartActivity(mainActivity);
            // If MainActivity has already subscribed, the event fires right away. Otherwise the
            // URL stays in LastUrlReceived for SetupExternalLinking to pick up.
            LinkConnector.Feed(this.Intent);
            Finish();
        }

        // Lets a sign-in result that lands here reach the Microsoft Identity client.
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            Microsoft.Identity.Client.AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, data);
        }
    }
}
