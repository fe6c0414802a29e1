/*
 * Shows a top-most window whose embedded browser loads a logout URL and reports the result through
 * the callbacks in LogoutInfo. The constructor hooks the underlying ActiveX browser's navigation
 * events and then navigates. A completed navigation counts as success and a navigation error as
 * failure. Either path releases the COM browser and closes the window.
 */
using SsoLogin.Models;
using System;
using System.Windows.Forms;

namespace SsoLogin
{
    internal class LogoutWebBrowser : Form
    {
        private LogoutInfo _logoutInfo;
        private bool _errorOccured = false;

        private SHDocVw.WebBrowser _axBrowser;

        private System.ComponentModel.IContainer components;
        private WebBrowser logoutWebBrowserControl;

        public LogoutWebBrowser(string url, LogoutInfo logoutInfo)
        {
            InitializeComponent();
            _logoutInfo = logoutInfo;
            // The cast reaches the ActiveX browser behind the managed control, which exposes
            // NavigateError; the managed WebBrowser has no such event.
            _axBrowser = (SHDocVw.WebBrowser)logoutWebBrowserControl.ActiveXInstance;
            // Handlers are attached before Navigate so that this navigation's outcome is not
            // missed.
            _axBrowser.NavigateComplete2 += AxBrowser_NavigateComplete2;
            _axBrowser.NavigateError += AxBrowser_NavigateError;
            logoutWebBrowserControl.Navigate(url);
        }

        private void AxBrowser_NavigateComplete2(object pDisp, ref object URL)
        {
            // NavigateComplete2 can still fire after NavigateError, so the flag stops a failed
            // logout from also being reported as a success.
            if (!_errorOccured)
            {
                _logoutInfo.OnLogoutSuccess.Invoke();
                CloseForm();
            }
        }

        private void AxBrowser_NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
        {
            _errorOccured = true;
            // StatusCode may be null; the message then ends with an empty code.
            _logoutInfo.OnLogoutError.Invoke(new Exception("Status code: " + StatusCode));
            CloseForm();
        }

        public void CloseForm()
        {
            // Nulled after release so a second CloseForm call does not release the same COM object
            // again.
            if (_axBrowser != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_axBrowser);
                _axBrowser = null;
            }
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a fixed tool window of 534 by 511 that the browser fills, and keeps it above
        /// other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.logoutWebBrowserControl = new WebBrowser();
            this.SuspendLayout();
            this.logoutWebBrowserControl.Dock = DockStyle.Fill;
            this.logoutWebBrowserControl.Location = new System.Drawing.Point(0, 0);
            this.logoutWebBrowserControl.MinimumSize = new System.Drawing.Size(20, 20);
            this.logoutWebBrowserControl.Name = "logoutWebBrowserControl";
            this.logoutWebBrowserControl.Size = new System.Drawing.Size(534, 511);
            this.logoutWebBrowserControl.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 511);
            this.Controls.Add(this.logoutWebBrowserControl);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "LogoutWebBrowser";
            this.Text = "Logout";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
