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
            if (IsDisposed)
            {
                return;
            }
            Close();
        }

        private void InitializeComponent()
        {
            labelMessage = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();

            labelMessage.Name = "labelMessage";
            labelMessage.AutoSize = false;
            labelMessage.TextAlign = ContentAlignment.MiddleCenter;
            labelMessage.Location = new Point(10, 10);
            labelMessage.Size = new Size(280, 24);

            progressBar.Name = "progressBar";
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.MarqueeAnimationSpeed = 30;
            progressBar.Location = new Point(10, 40);
            progressBar.Size = new Size(280, 18);

            Name = "ProgressForm";
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(300, 70);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Controls.Add(labelMessage);
            Controls.Add(progressBar);

            ResumeLayout(false);
        }
    }
}
