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
                Process.Start(downloadUrl);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        private void buttonUpgradeNow_Click(object sender, EventArgs e)
        {
            OpenDownloadUrl();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonLater_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            labelMessage = new Label();
            buttonUpgradeNow = new Button();
            buttonLater = new Button();
            SuspendLayout();

            labelMessage.Name = "labelMessage";
            labelMessage.AutoSize = true;
            labelMessage.Location = new Point(15, 20);

            buttonUpgradeNow.Name = "buttonUpgradeNow";
            buttonUpgradeNow.Text = GlobalTexts.UpgradeNow;
            buttonUpgradeNow.Location = new Point(141, 55);
            buttonUpgradeNow.Size = new Size(90, 23);
            buttonUpgradeNow.TabIndex = 0;
            buttonUpgradeNow.Click += buttonUpgradeNow_Click;

            buttonLater.Name = "buttonLater";
            buttonLater.Text = GlobalTexts.Later;
            buttonLater.Location = new Point(237, 55);
            buttonLater.Size = new Size(75, 23);
            buttonLater.TabIndex = 1;
            buttonLater.Click += buttonLater_Click;

            Name = "PromptForUpdateDialog";
            Text = GlobalTexts.CheckForUpdates;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = buttonUpgradeNow;
            CancelButton = buttonLater;
            Controls.Add(labelMessage);
            Controls.Add(buttonUpgradeNow);
            Controls.Add(buttonLater);

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
