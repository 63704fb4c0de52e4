/*
 * A WinForms window hosts a CefSharp Chromium browser that logs into a web application and then
 * opens a page under it. On load, the form copies its instance properties into static fields,
 * checks CefSharp's files, initializes Cef if needed, and creates the browser at a start URL
 * chosen by the omnivista setting. CustomRequestHandler reads only those static fields and gives
 * the login and signin requests to CustomResourceRequestHandler, which for two settings rewrites
 * them as JSON POSTs carrying the credentials. When the login or signin page finishes loading, the
 * form navigates to url plus urlsuffix.
 */
using CefSharp;
using CefSharp.Handler;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public class webbrowser : Form
    {
        /// <summary>
        /// The nested handler classes read these statics because they hold no reference to the
        /// form, so every open form shares the values copied by the most recent Load.
        /// </summary>
        public static string web_username;
        public static string web_password;
        public static string web_url;
        public static string web_urlsuffix;
        public static string web_mspid;
        public ChromiumWebBrowser chromeBrowser;

        public string url { get; set; }
        public string urlsuffix { get; set; }
        public string token { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public string mspid { get; set; }

        private System.ComponentModel.IContainer components = null;

        public webbrowser()
        {
            InitializeComponent();
        }

        private void webbrowser_Load(object sender, EventArgs e)
        {
            // The properties must be set before the form is shown, since Load copies them only
            // once.
            web_username = username;
            web_password = password;
            web_url = url;
            web_urlsuffix = urlsuffix;

            var path = AppDomain.CurrentDomain.BaseDirectory;

            //Check if the required files are present, this is required for AnyCpu
            var errors = CefSharp.DependencyChecker.CheckDependencies(true, false, path, string.Empty,
                                                                                     Path.Combine(path, "CefSharp.BrowserSubprocess.exe"),
                                                                                     @"locales\en-US.pak");
            // If errors is null, the comparison is false and no exception is thrown.
            if (errors?.Count > 0)
            {
                // Each missing file goes on its own indented line of the message.
                throw new InvalidOperationException("Missing components:" + Environment.NewLine + "  "
                                                    + string.Join(Environment.NewLine + "  ", errors));
            }


            //Create Browser
            var browser = new ChromiumWebBrowser();

            var settings = new CefSettings();

            // Cef.Initialize may run only once per process, so this check lets the form open again
            // without calling it twice.
            if (Cef.IsInitialized == false)
            {
                Cef.Initialize(settings);
            }

            //Load API GW URL
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4") 
            {
                chromeBrowser = new ChromiumWebBrowser(url+ "api/login") { RequestHandler = new CustomRequestHandler() };
            }
            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
            {
                chromeBrowser = new ChromiumWebBrowser(url + "api/login") { RequestHandler = new CustomRequestHandler() };
            }
            else if(HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                // This setting starts at the base url itself, with no login path added.
                chromeBrowser = new ChromiumWebBrowser(url) { RequestHandler = new CustomRequestHandler() };
            }


            Controls.Add(chromeBrowser);
            chromeBrowser.Dock = DockStyle.Fill;
            // The handler is attached after the browser is created, so it only sees loads of the
            // start address and later addresses.
            chromeBrowser.LoadingStateChanged += Browser_LoadingStateChanged;
        }

        private void Browser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            //Made to load application after getting token one time.
            if (e.IsLoading == false)
            {
                // The address must match exactly, so a redirect to any other address does not
                // trigger the follow-up navigation.
                if (chromeBrowser.Address == url + "api/login") 
                { 
                    chromeBrowser.Load(url + urlsuffix); 
                }
                else if (chromeBrowser.Address == url + "api/user/signin")
                {
                    chromeBrowser.Load(url + urlsuffix);
                }
            }
        }

        private void webbrowser_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The browser is disposed here while the form closes, separately from the designer
            // components.
            chromeBrowser.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(webbrowser));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(670, 467);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "webbrowser";
            this.Text = "OmniVista Browser";
            this.FormClosing += new FormClosingEventHandler(this.webbrowser_FormClosing);
            this.Load += new EventHandler(this.webbrowser_Load);
            this.ResumeLayout(false);
        }

        public class CustomRequestHandler : RequestHandler
        {
            /// <summary>
            /// Only exact matches of the two URLs built from web_url get the custom handler, and
            /// null leaves every other request to default handling.
            /// </summary>
            protected override IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
            {
                //condition to load with url specific
                if (request.Url == web_url + "api/login")
                {
                    return new CustomResourceRequestHandler();
                }
                else if(request.Url == web_url + "api/user/signin")
                {
                    return new CustomResourceRequestHandler();
                }
                else
                    return null;
            }
        }
        public class CustomResourceRequestHandler : ResourceRequestHandler
        {
            //Used when header value need to modified or added.
            protected override CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
            {
                // The two settings send the same body, e.g. {"userName": "u", "password": "p",
                // "support": false}. JsonConvert.ToString quotes and escapes each value, so a
                // quote inside a name cannot break the JSON.
                if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    var data = new PostData();
                    data.AddData("{\"userName\": " + JsonConvert.ToString(web_username) + ", \"password\": " + JsonConvert.ToString(web_password) + ", \"support\": false}");
                    request.Method = "POST";
                    request.PostData = data;
                    // The final true replaces any Content-Type header the request already had.
                    request.SetHeaderByName("Content-Type", "application/json", true);
                    return CefReturnValue.Continue;
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
                {
                    var data = new PostData();
                    data.AddData("{\"userName\": " + JsonConvert.ToString(web_username) + ", \"password\": " + JsonConvert.ToString(web_password) + ", \"support\": false}");
                    request.Method = "POST";
                    request.PostData = data;
                    request.SetHeaderByName("Content-Type", "application/json", true);
                    return CefReturnValue.Continue;
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    // For this setting and for any unrecognized value, the request goes out
                    // unchanged.
                    return CefReturnValue.Continue;
                }
                else
                    return CefReturnValue.Continue;
            }
        }
    }
}
