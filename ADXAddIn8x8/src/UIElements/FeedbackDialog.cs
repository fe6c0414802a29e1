/*
 * Collects a feedback type, a description and a meeting id, checks the description, and uploads
 * through a new FeedbackMetadata built from the constructor's profile, network and token together
 * with the host application name. After InitializeComponent, the combo box is filled with
 * FeedbackTypeItem wrappers and the first one is selected, so SelectedFeedbackType always has an
 * item to cast. Submit checks the input, sends synchronously on the UI thread under a wait cursor,
 * and then reports the result in a message box. Once the "Required" mark appears, every text
 * change checks the description again, so the mark disappears as soon as real text is typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ADXAddIn8x8;
using Common;
using Common.Enums;
using Common.Models;
using TextResources;

namespace UIElements
{
    /// <summary>
    /// Send feedback: type, description (required) and an optional meeting id, uploaded with the
    /// zipped log through FeedbackMetadata. The profile may be null when signed out; the upload
    /// then goes to the public endpoint.
    /// </summary>
    public class FeedbackDialog : Form
    {
        /// <summary>
        /// A feedback type with the caption shown for it in the combo box.
        /// </summary>
        private class FeedbackTypeItem
        {
            public FeedbackType Type { get; }
            public string Caption { get; }

            public FeedbackTypeItem(FeedbackType type, string caption)
            {
                Type = type;
                Caption = caption;
            }

            /// <summary>
            /// The combo box shows items by ToString, because no DisplayMember is set.
            /// </summary>
            public override string ToString()
            {
                return Caption;
            }
        }

        /// <summary>
        /// These three are kept only to build a new FeedbackMetadata on each submit attempt.
        /// </summary>
        private readonly ProfileInfo profile;
        private readonly NetworkType network;
        private readonly string token;

        private Label labelFeedbackType;
        private ComboBox comboBoxFeedbackType;
        private Label labelDescription;
        private TextBox textBoxDescription;
        private Label labelRequired;
        private Label labelMeetingId;
        private TextBox textBoxMeetingId;
        private Button buttonSubmit;
        private Button buttonCancel;

        public FeedbackDialog(ProfileInfo profile, NetworkType network, string token)
        {
            this.profile = profile;
            this.network = network;
            this.token = token;
            InitializeComponent();
            comboBoxFeedbackType.Items.AddRange(new object[]
            {
                new FeedbackTypeItem(FeedbackType.bug, UIElementsTexts.CaptionApplicationIssue),
                new FeedbackTypeItem(FeedbackType.meeting, UIElementsTexts.CaptionVirtualMeetingIssue),
                new FeedbackTypeItem(FeedbackType.feedback, UIElementsTexts.CaptionGeneralFeedback)
            });
            // Index 0 is the bug type, and selecting it keeps SelectedItem non-null for the cast
            // in SelectedFeedbackType.
            comboBoxFeedbackType.SelectedIndex = 0;
        }

        private FeedbackType SelectedFeedbackType
        {
            // Works only while the combo box holds FeedbackTypeItem objects.
            get { return ((FeedbackTypeItem)comboBoxFeedbackType.SelectedItem).Type; }
        }

        /// <summary>
        /// Shows the "Required" mark when the description is empty or only spaces.
        /// </summary>
        private bool ValidateInput()
        {
            // For example, "   " counts as empty and shows the mark.
            bool valid = !string.IsNullOrWhiteSpace(textBoxDescription.Text);
            labelRequired.Visible = !valid;
            return valid;
        }

        /// <summary>
        /// Uploads the feedback; false when the service could not be reached or refused it.
        /// </summary>
        private bool SendFeedback()
        {
            var metadata = new FeedbackMetadata(profile, UtilityClass.HostApplicationName, network, token);
            // Both texts are trimmed; an empty meeting id goes out as "" because TextBox.Text is
            // never null.
            return metadata.SendFeedback(SelectedFeedbackType, textBoxDescription.Text.Trim(), textBoxMeetingId.Text.Trim());
        }

        /// <summary>
        /// The dialog closes only after a successful upload, so a failed one can be sent again.
        /// </summary>
        private void buttonSubmit_Click(object sender, EventArgs e)
        {
            if (!ValidateInput())
            {
                return;
            }

            bool sent;
            // The send blocks the UI thread, so the form does not repaint until it returns.
            Cursor = Cursors.WaitCursor;
            try
            {
                sent = SendFeedback();
            }
            finally
            {
                // The finally block restores the cursor even if the send throws; the exception
                // then leaves the click handler.
                Cursor = Cursors.Default;
            }

            if (sent)
            {
                MessageBox.Show(this, UIElementsTexts.MessageFeedbackSubmitted, UIElementsTexts.CaptionSendFeedback, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // No DialogResult is set here, so the dialog stays open with the input kept.
                MessageBox.Show(this, UIElementsTexts.MessageFeedbackFailed, UIElementsTexts.CaptionSendFeedback, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // The check runs only while the mark is shown, so typing before the first Submit never
            // brings it up.
            if (labelRequired.Visible)
            {
                ValidateInput();
            }
        }

        private void InitializeComponent()
        {
            this.labelFeedbackType = new Label();
            this.comboBoxFeedbackType = new ComboBox();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.labelRequired = new Label();
            this.labelMeetingId = new Label();
            this.textBoxMeetingId = new TextBox();
            this.buttonSubmit = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();

            this.labelFeedbackType.Name = "labelFeedbackType";
            this.labelFeedbackType.Text = UIElementsTexts.CaptionFeedbackType;
            this.labelFeedbackType.AutoSize = true;
            this.labelFeedbackType.Location = new Point(12, 15);

            this.comboBoxFeedbackType.Name = "comboBoxFeedbackType";
            this.comboBoxFeedbackType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFeedbackType.Location = new Point(120, 12);
            this.comboBoxFeedbackType.Size = new Size(250, 21);
            this.comboBoxFeedbackType.TabIndex = 0;

            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Text = UIElementsTexts.CaptionDescription;
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(12, 45);

            this.labelRequired.Name = "labelRequired";
            this.labelRequired.Text = GlobalTexts.Required;
            this.labelRequired.AutoSize = true;
            this.labelRequired.ForeColor = Color.Red;
            this.labelRequired.Location = new Point(120, 45);
            this.labelRequired.Visible = false;

            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.ScrollBars = ScrollBars.Vertical;
            this.textBoxDescription.Location = new Point(12, 65);
            this.textBoxDescription.Size = new Size(358, 120);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);

            this.labelMeetingId.Name = "labelMeetingId";
            this.labelMeetingId.Text = UIElementsTexts.CaptionMeetingID;
            this.labelMeetingId.AutoSize = true;
            this.labelMeetingId.Location = new Point(12, 200);

            this.textBoxMeetingId.Name = "textBoxMeetingId";
            this.textBoxMeetingId.Location = new Point(120, 197);
            this.textBoxMeetingId.Size = new Size(250, 20);
            this.textBoxMeetingId.TabIndex = 2;

            this.buttonSubmit.Name = "buttonSubmit";
            this.buttonSubmit.Text = GlobalTexts.Submit;
            this.buttonSubmit.Location = new Point(214, 232);
            this.buttonSubmit.Size = new Size(75, 23);
            this.buttonSubmit.TabIndex = 3;
            this.buttonSubmit.Click += new System.EventHandler(this.buttonSubmit_Click);

            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = GlobalTexts.Cancel;
            this.buttonCancel.Location = new Point(295, 232);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            this.Name = "FeedbackDialog";
            this.Text = UIElementsTexts.CaptionSendFeedback;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(382, 267);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelFeedbackType);
            this.Controls.Add(this.comboBoxFeedbackType);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelRequired);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelMeetingId);
            this.Controls.Add(this.textBoxMeetingId);
            this.Controls.Add(this.buttonSubmit);
            this.Controls.Add(this.buttonCancel);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
