using System;
using System.Drawing;
using System.Windows.Forms;
using ADXAddIn8x8;
using TextResources;

namespace UIElements
{
    /// <summary>
    /// Product name, add-in version and copyright. AddinModule keeps one instance and shows it
    /// modally on every click; OK only hides it again.
    /// </summary>
    public class AboutBox : Form
    {
        private Label labelProductName;
        private Label labelVersion;
        private Label labelCopyright;
        private Button buttonOK;

        public AboutBox()
        {
            InitializeComponent();
            labelVersion.Text = GetVersionText();
        }

        /// <summary>
        /// e.g. "Version 1.2.3", from the add-in assembly's version.
        /// </summary>
        private static string GetVersionText()
        {
            return UtilityClass.FormatWith(GlobalTexts.VersionNumber, UtilityClass.GetPluginVersion());
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            labelProductName = new Label();
            labelVersion = new Label();
            labelCopyright = new Label();
            buttonOK = new Button();
            SuspendLayout();

            labelProductName.Name = "labelProductName";
            labelProductName.Text = GlobalTexts.ProductName;
            labelProductName.AutoSize = true;
            labelProductName.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            labelProductName.Location = new Point(15, 15);

            labelVersion.Name = "labelVersion";
            labelVersion.AutoSize = true;
            labelVersion.Location = new Point(15, 45);

            labelCopyright.Name = "labelCopyright";
            labelCopyright.Text = GlobalTexts.Copyright;
            labelCopyright.AutoSize = true;
            labelCopyright.Location = new Point(15, 70);

            buttonOK.Name = "buttonOK";
            buttonOK.Text = GlobalTexts.OK;
            buttonOK.Location = new Point(247, 100);
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 0;
            buttonOK.Click += buttonOK_Click;

            Name = "AboutBox";
            Text = GlobalTexts.AboutBox;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(334, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = buttonOK;
            CancelButton = buttonOK;
            Controls.Add(labelProductName);
            Controls.Add(labelVersion);
            Controls.Add(labelCopyright);
            Controls.Add(buttonOK);

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
