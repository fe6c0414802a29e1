/*
 * Modal notice with one message and an OK button that serves as both the accept and the cancel
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TextResources;

namespace UIElements
{
    /// <summary>
    /// Shown after a manual update check that found nothing newer.
    /// </summary>
    public class ConfirmLatestVersion : Form
    {
        private Label labelMessage;
        private Button buttonOK;

        public ConfirmLatestVersion()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Enter, Esc and a click all end here with DialogResult.OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();

            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Text = UIElementsTexts.CaptionConfirmedLatestVersion;
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new Point(15, 20);

            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = GlobalTexts.OK;
            this.buttonOK.Location = new Point(187, 55);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.Name = "ConfirmLatestVersion";
            this.Text = GlobalTexts.CheckForUpdates;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(274, 90);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOK);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
