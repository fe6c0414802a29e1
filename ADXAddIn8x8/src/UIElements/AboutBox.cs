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
            // Set after InitializeComponent, which creates labelVersion; the other two labels take
            // their text there.
            labelVersion.Text = GetVersionText();
        }

        /// <summary>
        /// e.g. "Version 1.2.3", from the add-in assembly's version.
        /// </summary>
        private static string GetVersionText()
        {
            // The version from UtilityClass.GetPluginVersion is put into the
            // GlobalTexts.VersionNumber template.
            return UtilityClass.FormatWith(GlobalTexts.VersionNumber, UtilityClass.GetPluginVersion());
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();

            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Text = GlobalTexts.ProductName;
            this.labelProductName.AutoSize = true;
            this.labelProductName.Font = new Font(this.Font.FontFamily, 10F, FontStyle.Bold);
            this.labelProductName.Location = new Point(15, 15);

            this.labelVersion.Name = "labelVersion";
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new Point(15, 45);

            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Text = GlobalTexts.Copyright;
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Location = new Point(15, 70);

            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = GlobalTexts.OK;
            this.buttonOK.Location = new Point(247, 100);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.Name = "AboutBox";
            this.Text = GlobalTexts.AboutBox;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(334, 135);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.buttonOK);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
