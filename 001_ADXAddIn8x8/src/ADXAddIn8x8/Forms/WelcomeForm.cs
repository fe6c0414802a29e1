using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ADXAddIn8x8.MeetingControl.UserControls;
using ADXAddIn8x8.VMMS;
using Common;
using Common.Models;
using TextResources;

namespace ADXAddIn8x8.Forms
{
    /// <summary>
    /// Small window in the corner of the screen after sign-in: the user's picture (or initials
    /// when there is none), full name and extension. It does not block the caller and closes
    /// itself.
    /// </summary>
    public class WelcomeForm : Form
    {
        private readonly ProfileInfo profile;

        private IContainer components;
        private Timer closeTimer;
        private RoundPictureBox pictureBoxUser;
        private Label labelFullName;
        private Label labelExtension;

        public WelcomeForm(ProfileInfo profile)
        {
            this.profile = profile;
            InitializeComponent();
            labelFullName.Text = profile.FullName;
            labelExtension.Text = "Ext. " + profile.PbxExtension;
            LoadUserPicture();
        }

        /// <summary>
        /// Shows the window and starts the timer that closes it after the given number of seconds.
        /// </summary>
        public void ShowForXSeconds(int seconds)
        {
            closeTimer.Interval = Math.Max(1, seconds) * 1000;
            Show();
            closeTimer.Start();
        }

        /// <summary>
        /// The picture comes from the contacts service; without one (or when the request fails)
        /// the initials are drawn on a plain circle instead.
        /// </summary>
        private void LoadUserPicture()
        {
            Image picture = null;
            try
            {
                picture = VMMSAccountManager.GetContactPicture(profile.UserId, Guid.NewGuid());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            if (picture != null)
            {
                pictureBoxUser.Image = picture;
                pictureBoxUser.Initials = null;
            }
            else
            {
                pictureBoxUser.Image = null;
                pictureBoxUser.Initials = UtilityClass.GetInitials(profile.FirstName, profile.LastName);
            }
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            closeTimer.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                pictureBoxUser.Image?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            closeTimer = new Timer(components);
            pictureBoxUser = new RoundPictureBox();
            labelFullName = new Label();
            labelExtension = new Label();
            ((ISupportInitialize)pictureBoxUser).BeginInit();
            SuspendLayout();

            closeTimer.Tick += closeTimer_Tick;

            pictureBoxUser.Name = "pictureBoxUser";
            pictureBoxUser.BackColor = Color.LightGray;
            pictureBoxUser.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            pictureBoxUser.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxUser.Location = new Point(12, 12);
            pictureBoxUser.Size = new Size(56, 56);

            labelFullName.Name = "labelFullName";
            labelFullName.AutoSize = true;
            labelFullName.Font = new Font(Font.FontFamily, 10F, FontStyle.Bold);
            labelFullName.Location = new Point(80, 20);

            labelExtension.Name = "labelExtension";
            labelExtension.AutoSize = true;
            labelExtension.Location = new Point(80, 44);

            Name = "WelcomeForm";
            Text = GlobalTexts.ProductName;
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(280, 80);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 10, area.Bottom - Height - 10);
            Controls.Add(pictureBoxUser);
            Controls.Add(labelFullName);
            Controls.Add(labelExtension);

            ((ISupportInitialize)pictureBoxUser).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
