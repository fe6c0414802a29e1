using System;
using System.Drawing;
using System.Windows.Forms;
using TextResources;

namespace ADXAddIn8x8
{
    /// <summary>
    /// Borderless "please wait" window with a running progress bar. OutlookItemsEventsClass shows
    /// it with Application.Run on a thread of its own and closes it through Invoke.
    /// </summary>
    public class ProgressForm : Form
    {
        private Label labelMessage;
        private ProgressBar progressBar;

        public ProgressForm(string message)
        {
            InitializeComponent();
            labelMessage.Text = string.IsNullOrEmpty(message) ? UIElementsTexts.CaptionPleaseWait : message;
        }

        /// <summary>
        /// Must run on the form's own thread. Closing the form ends the Application.Run loop that
        /// shows it; the caller disposes the form right after this returns, so it is closed at once
        /// rather than after a delay.
        /// </summary>
        public void CloseWithTimeout()
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.labelMessage = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();

            this.labelMessage.Name = "labelMessage";
            this.labelMessage.AutoSize = false;
            this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.labelMessage.Location = new Point(10, 10);
            this.labelMessage.Size = new Size(280, 24);

            this.progressBar.Name = "progressBar";
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.MarqueeAnimationSpeed = 30;
            this.progressBar.Location = new Point(10, 40);
            this.progressBar.Size = new Size(280, 18);

            this.Name = "ProgressForm";
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(300, 70);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.progressBar);

            this.ResumeLayout(false);
        }
    }
}
