// Stand-in for CefSharp (the Chromium Embedded Framework for .NET), which no registry here serves.
// It holds only the members that webbrowser.cs calls: the browser control loads an address over
// plain HTTP, lets the request handlers change the request, and shows the answer's text.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Windows.Forms;
using CefSharp.Handler;

namespace CefSharp
{
    public enum CefReturnValue { Cancel, Continue, ContinueAsync }

    public interface IWebBrowser { string Address { get; } }
    public interface IBrowser { }
    public interface IFrame { }
    public interface IRequestCallback { }

    public interface IPostData { string Text { get; } }

    public interface IRequest
    {
        string Url { get; set; }
        string Method { get; set; }
        IPostData PostData { get; set; }
        void SetHeaderByName(string name, string value, bool overwrite);
    }

    public interface IResourceRequestHandler
    {
        CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
    }

    public interface IRequestHandler
    {
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);
    }

    public class PostData : IPostData
    {
        private readonly StringBuilder text = new StringBuilder();
        public string Text => text.ToString();
        public void AddData(string data) => text.Append(data);
    }

    public class CefSettings { }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }
        /// <summary>
        /// Only sets the flag and returns true, while CefSharp's Initialize starts the Chromium
        /// engine.
        /// </summary>
        public static bool Initialize(CefSettings settings) => IsInitialized = true;
    }

    public static class DependencyChecker
    {
        // The stand-in has no native parts, so nothing can be missing.
        public static List<string> CheckDependencies(bool checkOptional, bool packLoadingDisabled, string path, string resourcesDirPath, string browserSubProcessPath, string localePackFile)
            => new List<string>();
    }

    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading) { IsLoading = isLoading; }
        public bool IsLoading { get; }
    }

    internal class Request : IRequest
    {
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
        public string Url { get; set; }
        public string Method { get; set; } = "GET";
        public IPostData PostData { get; set; }
        public void SetHeaderByName(string name, string value, bool overwrite)
        {
            if (overwrite || !Headers.ContainsKey(name)) Headers[name] = value;
        }
    }
}

namespace CefSharp.Handler
{
    public class RequestHandler : IRequestHandler
    {
        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling) => null;

        IResourceRequestHandler IRequestHandler.GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
            => GetResourceRequestHandler(chromiumWebBrowser, browser, frame, request, isNavigation, isDownload, requestInitiator, ref disableDefaultHandling);
    }

    public class ResourceRequestHandler : IResourceRequestHandler
    {
        protected virtual CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback) => CefReturnValue.Continue;

        CefReturnValue IResourceRequestHandler.OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
            => OnBeforeResourceLoad(chromiumWebBrowser, browser, frame, request, callback);
    }
}

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
        private string initialAddress;

        public ChromiumWebBrowser() : this(null) { }
        public ChromiumWebBrowser(string address)
        {
            initialAddress = address;
            Controls.Add(page);
        }

        public IRequestHandler RequestHandler { get; set; }
        public string Address { get; private set; }
        /// <summary>
        /// Not a CefSharp member: the stub exposes the answer's raw text, where CefSharp renders
        /// the page.
        /// </summary>
        public string PageText => page.Text;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (initialAddress != null) Load(initialAddress);
            initialAddress = null;
        }

        public async void Load(string url)
        {
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(true));
            var request = new Request { Url = url };
            bool disableDefaultHandling = false;
            // Browser, frame and callback are passed as null, while CefSharp passes real objects.
            // The handlers also run only for the loaded address, not for every resource the page
            // requests as in CefSharp.
            var handler = RequestHandler?.GetResourceRequestHandler(this, null, null, request, true, false, null, ref disableDefaultHandling);
            // ContinueAsync is treated as Continue at once, while in CefSharp the load waits on
            // the callback.
            if (handler == null || handler.OnBeforeResourceLoad(this, null, null, request, null) != CefReturnValue.Cancel)
            {
                // The address has no fragment on the wire, as in a real browser.
                var message = new HttpRequestMessage(new HttpMethod(request.Method), new Uri(url).GetLeftPart(UriPartial.Query));
                string type;
                request.Headers.TryGetValue("Content-Type", out type);
                if (request.PostData != null) message.Content = new StringContent(request.PostData.Text, Encoding.UTF8, type ?? "text/plain");
                foreach (var header in request.Headers)
                    if (header.Key != "Content-Type") message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                try
                {
                    using (var response = await client.SendAsync(message))
                        page.Text = await response.Content.ReadAsStringAsync();
                }
                catch (Exception ex)
                {
                    // A failed request shows the exception message as the page text, while
                    // CefSharp raises LoadError.
                    page.Text = ex.Message;
                }
            }
            Address = url;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
        }
    }
}
