/*
 * Builds a small always-on-top tool window from a ProfileInfo and places it 10 pixels inside the
 * bottom-right corner of the primary screen's working area. The constructor fills the name and
 * extension labels and loads the picture before the caller shows anything. ShowForXSeconds then
 * sets the timer interval, shows the form without waiting for it, and starts the timer; the first
 * tick stops the timer and closes the form. The picture is asked for with a new Guid on each load,
 * and the round picture box falls back to initials when the request fails or returns null. Dispose
 * frees that picture along with the timer.
 */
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
        /// <summary>
        /// Read again in LoadUserPicture for UserId, FirstName and LastName.
        /// </summary>
        private readonly ProfileInfo profile;

        private IContainer components;
        private Timer closeTimer;
        private RoundPictureBox pictureBoxUser;
        private Label labelFullName;
        private Label labelExtension;

        public WelcomeForm(ProfileInfo profile)
        {
            this.profile = profile;
            // Must run before the label assignments below, because the labels are created there; a
            // null profile throws at the next line.
            InitializeComponent();
            labelFullName.Text = profile.FullName;
            // A null PbxExtension still gives "Ext. ", since string concatenation treats null as
            // empty.
            labelExtension.Text = "Ext. " + profile.PbxExtension;
            LoadUserPicture();
        }

        /// <summary>
        /// Shows the window and starts the timer that closes it after the given number of seconds.
        /// </summary>
        public void ShowForXSeconds(int seconds)
        {
            // For example, 5 seconds gives 5000 ms; seconds must be at least 1, because
            // Timer.Interval rejects values below 1.
            closeTimer.Interval = seconds * 1000;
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
                // Any exception is logged and handled like a missing picture.
                picture = VMMSAccountManager.GetContactPicture(profile.UserId, Guid.NewGuid());
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }

            // Exactly one of Image and Initials is left set on the picture box.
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
            // Stopped first so the timer cannot tick a second time while the form closes.
            closeTimer.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The form owns the picture from the service, and components holds the timer
                // created in InitializeComponent.
                pictureBoxUser.Image?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.closeTimer = new Timer(this.components);
            this.pictureBoxUser = new RoundPictureBox();
            this.labelFullName = new Label();
            this.labelExtension = new Label();
            ((ISupportInitialize)this.pictureBoxUser).BeginInit();
            this.SuspendLayout();

            this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);

            this.pictureBoxUser.Name = "pictureBoxUser";
            this.pictureBoxUser.BackColor = Color.LightGray;
            this.pictureBoxUser.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.pictureBoxUser.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxUser.Location = new Point(12, 12);
            this.pictureBoxUser.Size = new Size(56, 56);

            this.labelFullName.Name = "labelFullName";
            this.labelFullName.AutoSize = true;
            this.labelFullName.Font = new Font(this.Font.FontFamily, 10F, FontStyle.Bold);
            this.labelFullName.Location = new Point(80, 20);

            this.labelExtension.Name = "labelExtension";
            this.labelExtension.AutoSize = true;
            this.labelExtension.Location = new Point(80, 44);

            this.Name = "WelcomeForm";
            this.Text = GlobalTexts.ProductName;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(280, 80);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Right - this.Width - 10, area.Bottom - this.Height - 10);
            this.Controls.Add(this.pictureBoxUser);
            this.Controls.Add(this.labelFullName);
            this.Controls.Add(this.labelExtension);

            ((ISupportInitialize)this.pictureBoxUser).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
