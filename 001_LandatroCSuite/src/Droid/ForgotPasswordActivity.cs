/*
 * Shows a forgot-password web page inside the app and returns to sign-in when the page navigates
 * away. The activity takes the email, tenant and enterprise address from its navigation parameter,
 * builds the forgot-password URL with the email escaped, and loads it in a WebView with JavaScript
 * on. ClientWebView holds the same three values so that, once the WebView asks to follow another
 * link, it can send them back to the sign-in page in the order they arrived.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Syncfusion.Sfbusyindicator;
using Com.Syncfusion.Sfbusyindicator.Enums;
using System;

namespace Landatro.CSuite.Droid
{
    using Android.Content;
    using Android.Graphics;
    using Android.Support.V7.Widget;
    using Android.Webkit;
    using Landatro.CSuite.SharedClient;
    using ESS.ServerClient.Core.Requests;
    using Refit;

    [Activity(Label = "Forgot Password", Theme = "@style/DashboardLandatroTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation| Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ForgotPasswordActivity : BaseActivity
    {
        public LinearLayout _mainLayout;
        private SfBusyIndicator busyIndicator;
        WebView webView;
        string Url = string.Empty;
        string enterpriseURL = string.Empty;
        string email = string.Empty;
        TenantInfo teamdata;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.activity_forgot_password;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            busyIndicator = FindViewById<SfBusyIndicator>(Resource.Id.sfbusyIndicator);
            _mainLayout = FindViewById<LinearLayout>(Resource.Id.main);
            webView = FindViewById<Android.Webkit.WebView>(Resource.Id.webView);
            // Element 1 must be an object array in the order email, tenant, enterprise URL. If no
            // parameter is found, Url stays empty and an empty address is loaded below.
            var Intentdata = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(this.Intent);
            if (Intentdata != null)
            {
                string type = Intentdata[0] as string;
                object[] data = Intentdata[1] as object[];
                email = data[0] as string;
                teamdata = data[1] as TenantInfo;
                enterpriseURL = data[2] as string;
                string encodedEmail = Uri.EscapeDataString(email ?? string.Empty);
                // A tenant-specific enterprise address takes priority, and the fixed portal
                // address is used only when it is null or empty.
                if (!string.IsNullOrEmpty(enterpriseURL))
                {
                    // The enterprise address is joined to the path as given, so a trailing slash
                    // in it yields a double slash.
                    Url = string.Format(enterpriseURL + "/account/forgot-password?Email={0}", encodedEmail);
                }
                else
                {
                    Url = string.Format("https://portal.acme.example/account/forgot-password?Email={0}", encodedEmail);
                }
                
            }

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.mainToolbar);
            SetSupportActionBar(toolbar);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            this.SupportActionBar.SetDisplayShowHomeEnabled(false);

            busyIndicator.AnimationType = AnimationTypes.SingleCircle;
            busyIndicator.Title = "Please wait...";
            busyIndicator.ViewBoxWidth = 40;
            busyIndicator.ViewBoxHeight = 40;
            busyIndicator.TextSize = 18;
            busyIndicator.TextColor = Resources.GetColor(Resource.Color.black);
            busyIndicator.SetBackgroundColor(Resources.GetColor(Resource.Color.white));
            webView.Settings.JavaScriptEnabled = true;
            // The client receives the same email, tenant and enterprise address so it can pass
            // them back on leaving this page.
            webView.SetWebViewClient(new ClientWebView(busyIndicator, email, teamdata, enterpriseURL));
            webView.LoadUrl(Url);
        }
    }
    class ClientWebView : WebViewClient
    {
        SfBusyIndicator _sfbusyIndicator;
        TenantInfo tenanetData;
        /// <summary>
        /// tenantdata is typed object and cast with as, so anything other than a TenantInfo is
        /// stored as null.
        /// </summary>
        public ClientWebView(Com.Syncfusion.Sfbusyindicator.SfBusyIndicator busyIndicator, string emailId, object tenantdata, string enterpriseUrl)
        {
            _sfbusyIndicator = busyIndicator;
            tenanetData = tenantdata as TenantInfo;
            Email = emailId;
            _enterpriseUrl = enterpriseUrl;
        }
        string Email = string.Empty, _enterpriseUrl = string.Empty;
        /// <summary>
        /// Returning true stops the WebView from loading the requested URL. Instead the app
        /// navigates to SignInPage with the values in the order this activity read them, and clears
        /// the back stack.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            SharedClient.ActorSystemRefs.Navigation.NavigateTo("SignInPage", new object[] { Email, tenanetData, _enterpriseUrl }, NavigationType.ClearStack);
            return true;
        }

        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // The null check covers a client built without an indicator. The indicator is cleared
            // only if something has set it busy.
            if (_sfbusyIndicator != null && _sfbusyIndicator.IsBusy)
            { _sfbusyIndicator.IsBusy = false; }
            base.OnPageFinished(view, url);
        }
    }
}
