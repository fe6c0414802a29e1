/*
 * Modal offer of a newer version, with the message filled from a template and latestVersion.
 * Upgrade Now, which is also the Enter key, hands downloadUrl to the shell and returns OK. Later,
 * which is also the Esc key, returns Cancel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ADXAddIn8x8;
using Common;
using TextResources;

namespace UIElements
{
    /// <summary>
    /// Offers a newer version: Upgrade Now opens the download address in the browser, Later just
    /// closes. In admin mode VersionUpdate starts the updater itself and does not show this
    /// dialog, so adminMode changes nothing here.
    /// </summary>
    public class PromptForUpdateDialog : Form
    {
        /// <summary>
        /// Passed unchanged to Process.Start when Upgrade Now is clicked.
        /// </summary>
        private readonly string downloadUrl;

        private Label labelMessage;
        private Button buttonUpgradeNow;
        private Button buttonLater;

        public PromptForUpdateDialog(bool adminMode, string latestVersion, string downloadUrl)
        {
            this.downloadUrl = downloadUrl;
            InitializeComponent();
            labelMessage.Text = UtilityClass.FormatWith(UIElementsTexts.TemplateNewVersionAvailable, latestVersion);
        }

        /// <summary>
        /// A failure to start the browser is logged; the dialog closes either way.
        /// </summary>
        private void OpenDownloadUrl()
        {
            try
            {
                // The URL string is opened by the shell's default handler, not started as a
                // program.
                Process.Start(downloadUrl);
            }
            catch (Exception ex)
            {
                // Covers a null or unopenable address and any other failure from Process.Start.
                Logger.LogError(ex);
            }
        }

        private void buttonUpgradeNow_Click(object sender, EventArgs e)
        {
            OpenDownloadUrl();
            // OK is returned even when the browser failed to start.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonLater_Click(object sender, EventArgs e)
        {
            // Returns Cancel and does nothing else, so the same offer can appear again the next
            // time the dialog is shown.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.buttonUpgradeNow = new Button();
            this.buttonLater = new Button();
            this.SuspendLayout();

            this.labelMessage.Name = "labelMessage";
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new Point(15, 20);

            this.buttonUpgradeNow.Name = "buttonUpgradeNow";
            this.buttonUpgradeNow.Text = GlobalTexts.UpgradeNow;
            this.buttonUpgradeNow.Location = new Point(141, 55);
            this.buttonUpgradeNow.Size = new Size(90, 23);
            this.buttonUpgradeNow.TabIndex = 0;
            this.buttonUpgradeNow.Click += new System.EventHandler(this.buttonUpgradeNow_Click);

            this.buttonLater.Name = "buttonLater";
            this.buttonLater.Text = GlobalTexts.Later;
            this.buttonLater.Location = new Point(237, 55);
            this.buttonLater.Size = new Size(75, 23);
            this.buttonLater.TabIndex = 1;
            this.buttonLater.Click += new System.EventHandler(this.buttonLater_Click);

            this.Name = "PromptForUpdateDialog";
            this.Text = GlobalTexts.CheckForUpdates;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(324, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = this.buttonUpgradeNow;
            this.CancelButton = this.buttonLater;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonUpgradeNow);
            this.Controls.Add(this.buttonLater);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
