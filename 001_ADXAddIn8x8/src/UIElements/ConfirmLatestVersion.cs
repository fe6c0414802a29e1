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
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            labelMessage = new Label();
            buttonOK = new Button();
            SuspendLayout();

            labelMessage.Name = "labelMessage";
            labelMessage.Text = UIElementsTexts.CaptionConfirmedLatestVersion;
            labelMessage.AutoSize = true;
            labelMessage.Location = new Point(15, 20);

            buttonOK.Name = "buttonOK";
            buttonOK.Text = GlobalTexts.OK;
            buttonOK.Location = new Point(187, 55);
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 0;
            buttonOK.Click += buttonOK_Click;

            Name = "ConfirmLatestVersion";
            Text = GlobalTexts.CheckForUpdates;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(274, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
            Controls.Add(labelMessage);
            Controls.Add(buttonOK);

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
