// Stand-in for a browser engine of Mono's System.Windows.Forms.WebBrowser: the assembly "mono-webkit" that Mono
// loads (from the program's folder) when MONO_BROWSER_ENGINE=webkit. It fetches pages with WebRequest, following
// redirects itself, and raises the load events on the control's thread for the address it ends on; back and
// forward come from its own history of addresses. It renders nothing and has no DOM.

using Mono.WebBrowser;
using Mono.WebBrowser.DOM;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private readonly List<string> _history = new List<string>();
        private int _current = -1;
        // Raised by every navigation, so the answer to an older one is dropped when it arrives late.
        private int _navigation;
        private bool _shutdown;
        private SynchronizationContext _ui;

        public bool Load(IntPtr handle, int width, int height)
        {
            // Mono's control calls this from its constructor, on the form's thread, where Windows Forms has
            // installed its synchronization context.
            _ui = SynchronizationContext.Current ?? new SynchronizationContext();
            return true;
        }

        public void Shutdown()
        {
            _shutdown = true;
        }

        public bool Initialized => _ui != null;
        public IWindow Window => null;
        public IDocument Document => null;
        public bool Offline { get; set; }
        public INavigation Navigation => this;

        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void Render(byte[] data) { }
        public void Render(string html) { }
        public void Render(string html, string uri, string contentType) { }
        public void ExecuteScript(string script) { }

        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        #region INavigation

        public bool CanGoBack => _current > 0;
        public bool CanGoForward => _current < _history.Count - 1;
        public int HistoryCount => _history.Count;

        public bool Back()
        {
            return Open(_current - 1);
        }

        public bool Forward()
        {
            return Open(_current + 1);
        }

        public void Go(int index)
        {
            Open(index);
        }

        public void Go(int index, bool relative)
        {
            Open(relative ? _current + index : index);
        }

        public void Go(string url)
        {
            Go(url, LoadFlags.None);
        }

        public void Go(string url, LoadFlags flags)
        {
            LoadStartedEventArgs started = new LoadStartedEventArgs(url, string.Empty);
            LoadStarted?.Invoke(this, started);
            if (started.Cancel)
                return;
            int navigation = ++_navigation;
            ThreadPool.QueueUserWorkItem(state =>
            {
                string page = Fetch(url);
                _ui.Post(s => Arrived(navigation, page), null);
            });
        }

        public void Home() { }
        public void Reload() { }
        public void Reload(ReloadOption option) { }

        public void Stop()
        {
            _navigation++;
        }

        #endregion

        /// <summary>
        /// A fetched page becomes the newest history entry (dropping any forward entries) unless a later
        /// navigation or the control's disposal came first.
        /// </summary>
        private void Arrived(int navigation, string page)
        {
            if (_shutdown || navigation != _navigation)
                return;
            _history.RemoveRange(_current + 1, _history.Count - _current - 1);
            _history.Add(page);
            _current = _history.Count - 1;
            Finish(page);
        }

        /// <summary>
        /// Shows a history entry again without fetching it; the events follow on the form's thread, as for a fetch.
        /// </summary>
        private bool Open(int index)
        {
            if (index < 0 || index >= _history.Count)
                return false;
            int navigation = ++_navigation;
            _current = index;
            string page = _history[index];
            _ui.Post(s =>
            {
                if (!_shutdown && navigation == _navigation)
                    Finish(page);
            }, null);
            return true;
        }

        private void Finish(string page)
        {
            LoadCommited?.Invoke(this, new LoadCommitedEventArgs(page));
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs(page));
        }

        /// <summary>
        /// Every hop goes through WebRequest.Create, so the program's RegisterPrefix creators apply to each
        /// address. The page keeps the named address, never where a creator sent the request.
        /// </summary>
        private string Fetch(string url)
        {
            try
            {
                while (true)
                {
                    WebRequest request = WebRequest.Create(url);
                    HttpWebRequest http = request as HttpWebRequest;
                    if (http != null)
                        http.AllowAutoRedirect = false;
                    using (WebResponse response = request.GetResponse())
                    {
                        int status = (int)((response as HttpWebResponse)?.StatusCode ?? 0);
                        string location = response.Headers[HttpResponseHeader.Location];
                        if (status < 300 || status >= 400 || string.IsNullOrEmpty(location))
                            return url;
                        url = new Uri(new Uri(url), location).AbsoluteUri;
                    }
                }
            }
            catch (System.Exception)
            {
                // As a browser shows its error page, the load still finishes, for the address that failed.
                return url;
            }
        }
    }
}
