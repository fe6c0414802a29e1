using Common;
using Newtonsoft.Json;
using SsoLogin.API;
using SsoLogin.Models;
using System;
using System.Windows.Forms;

namespace SsoLogin
{
    internal class LoginWebBrowserForm : Form
    {
        private readonly SsoClient _client;
        private readonly string _codeVerifier;
        private System.ComponentModel.IContainer components;
        private WebBrowser loginWebBrowserControl;
        public SsoAuthData AuthData = new SsoAuthData();
        public string Error = string.Empty;

        public LoginWebBrowserForm(string url, SsoClient client, string codeVerifier)
        {
            InitializeComponent();

            Logger.LogInfo("Login url:" + url);
            loginWebBrowserControl.Url = new Uri(url);
            Logger.LogInfo("Code verifier:" + (string.IsNullOrEmpty(codeVerifier) ? "empty" : "set"));
            _codeVerifier = codeVerifier;
            _client = client;
        }

        /// <summary>
        /// Runs for every loaded document; only a redirect carrying a query string finishes the
        /// login and closes the form.
        /// </summary>
        private void loginWebBrowserControl_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            Logger.LogInfo("On login browser control doc completed:");
            string currentUrl = e.Url.OriginalString;
            Logger.LogInfo("Redirected to:" + (currentUrl ?? "null"));
            if (currentUrl.Contains(_client.AuthorizeEndpoint))
            {
                Logger.LogInfo("Url contains authorize endpoint");
                // Loading the authorize endpoint again sends the browser back to the previous
                // page.
                loginWebBrowserControl.GoBack();
            }
            if (!string.IsNullOrEmpty(currentUrl) && currentUrl.StartsWith(_client.RedirectUrl))
            {
                string query = e.Url.Query;
                // A redirect without a query leaves the form open and AuthData unchanged.
                if (!string.IsNullOrEmpty(query))
                {
                    // Token responses carry the data in the query; otherwise the code is exchanged
                    // for tokens together with the code verifier.
                    if (_client.RespType == RespType.Token)
                    {
                        Logger.LogInfo("TOKEN response type");
                        AuthData = ApiUtils.ComposeSsoAuthData(query);
                    }
                    else
                    {
                        Logger.LogInfo("Obtaining token query data");
                        string parameters = ApiUtils.GetTokenQuery(query, _client, _codeVerifier);
                        Logger.LogInfo("Obtained token query data");
                        Logger.LogInfo("Obtaining token endpoint");
                        // Root "A" and endpoint "b" give "A/b"; neither part is trimmed of
                        // slashes.
                        string endpoint = "{0}/{1}".FormatWith(_client.SsoRootUrl, _client.TokenEndpoint);
                        Logger.LogInfo("Obtained token endpoint:" + endpoint);
                        string tokenResponse = SsoRequest.TokenRequest(endpoint, parameters);
                        try
                        {
                            Logger.LogInfo("Deserializing token data");
                            DeserialisedAuthData tokenAuthData = JsonConvert.DeserializeObject<DeserialisedAuthData>(tokenResponse);
                            Logger.LogInfo("Deser data token: " + (string.IsNullOrEmpty(tokenAuthData?.access_token) ? "empty" : "received"));
                            AuthData = ApiUtils.ComposeSsoAuthData(tokenAuthData);

                        }
                        catch (Exception ex)
                        {
                            Logger.LogError(new Exception("Deserializing token data failed " + ex.Message));
                            // On failure the caller gets the message in Error and an empty
                            // AuthData, never partial data.
                            Error = ex.Message;
                            AuthData = new SsoAuthData();
                        }

                    }
                    // Disposing the control alone can leave the underlying com object alive, so it is removed and collected manually
                    Logger.LogInfo("Fully disposing web browser");
                    FullyDisposeWebBrowser();
                    Logger.LogInfo("Browser disposed. Closing");
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Removing the control before disposing it, then collecting twice around the finalizer
        /// wait, lets the browser's COM wrappers be finalized now. Failures are only logged so the
        /// form still closes.
        /// </summary>
        private void FullyDisposeWebBrowser()
        {
            try
            {
                Controls.Remove(loginWebBrowserControl);
                loginWebBrowserControl.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Close and Dispose must run on the form's own thread, so calls from other threads are
        /// marshalled onto it.
        /// </summary>
        public void ThreadSafeDispose()
        {
            if (InvokeRequired)
                this.Invoke(new MethodInvoker(() => { Close(); Dispose(); }));
            else
            {
                Close();
                Dispose();
            }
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
            this.loginWebBrowserControl = new WebBrowser();
            this.SuspendLayout();
            this.loginWebBrowserControl.Dock = DockStyle.Fill;
            this.loginWebBrowserControl.IsWebBrowserContextMenuEnabled = false;
            this.loginWebBrowserControl.Location = new System.Drawing.Point(0, 0);
            this.loginWebBrowserControl.MinimumSize = new System.Drawing.Size(20, 20);
            this.loginWebBrowserControl.Name = "loginWebBrowserControl";
            this.loginWebBrowserControl.ScriptErrorsSuppressed = true;
            this.loginWebBrowserControl.Size = new System.Drawing.Size(534, 511);
            this.loginWebBrowserControl.TabIndex = 0;
            this.loginWebBrowserControl.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.loginWebBrowserControl_DocumentCompleted);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(534, 511);
            this.Controls.Add(this.loginWebBrowserControl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "LoginWebBrowserForm";
            this.Text = "Login with zaltatro";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
