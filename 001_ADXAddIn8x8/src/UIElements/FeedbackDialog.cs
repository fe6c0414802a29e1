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

            public override string ToString()
            {
                return Caption;
            }
        }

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
            comboBoxFeedbackType.SelectedIndex = 0;
        }

        private FeedbackType SelectedFeedbackType
        {
            get { return ((FeedbackTypeItem)comboBoxFeedbackType.SelectedItem).Type; }
        }

        /// <summary>
        /// Shows the "Required" mark when the description is empty or only spaces.
        /// </summary>
        private bool ValidateInput()
        {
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
            Cursor = Cursors.WaitCursor;
            try
            {
                sent = SendFeedback();
            }
            finally
            {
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
            if (labelRequired.Visible)
            {
                ValidateInput();
            }
        }

        private void InitializeComponent()
        {
            labelFeedbackType = new Label();
            comboBoxFeedbackType = new ComboBox();
            labelDescription = new Label();
            textBoxDescription = new TextBox();
            labelRequired = new Label();
            labelMeetingId = new Label();
            textBoxMeetingId = new TextBox();
            buttonSubmit = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            labelFeedbackType.Name = "labelFeedbackType";
            labelFeedbackType.Text = UIElementsTexts.CaptionFeedbackType;
            labelFeedbackType.AutoSize = true;
            labelFeedbackType.Location = new Point(12, 15);

            comboBoxFeedbackType.Name = "comboBoxFeedbackType";
            comboBoxFeedbackType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFeedbackType.Location = new Point(120, 12);
            comboBoxFeedbackType.Size = new Size(250, 21);
            comboBoxFeedbackType.TabIndex = 0;

            labelDescription.Name = "labelDescription";
            labelDescription.Text = UIElementsTexts.CaptionDescription;
            labelDescription.AutoSize = true;
            labelDescription.Location = new Point(12, 45);

            labelRequired.Name = "labelRequired";
            labelRequired.Text = GlobalTexts.Required;
            labelRequired.AutoSize = true;
            labelRequired.ForeColor = Color.Red;
            labelRequired.Location = new Point(120, 45);
            labelRequired.Visible = false;

            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.Multiline = true;
            textBoxDescription.ScrollBars = ScrollBars.Vertical;
            textBoxDescription.Location = new Point(12, 65);
            textBoxDescription.Size = new Size(358, 120);
            textBoxDescription.TabIndex = 1;
            textBoxDescription.TextChanged += textBoxDescription_TextChanged;

            labelMeetingId.Name = "labelMeetingId";
            labelMeetingId.Text = UIElementsTexts.CaptionMeetingID;
            labelMeetingId.AutoSize = true;
            labelMeetingId.Location = new Point(12, 200);

            textBoxMeetingId.Name = "textBoxMeetingId";
            textBoxMeetingId.Location = new Point(120, 197);
            textBoxMeetingId.Size = new Size(250, 20);
            textBoxMeetingId.TabIndex = 2;

            buttonSubmit.Name = "buttonSubmit";
            buttonSubmit.Text = GlobalTexts.Submit;
            buttonSubmit.Location = new Point(214, 232);
            buttonSubmit.Size = new Size(75, 23);
            buttonSubmit.TabIndex = 3;
            buttonSubmit.Click += buttonSubmit_Click;

            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = GlobalTexts.Cancel;
            buttonCancel.Location = new Point(295, 232);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Click += buttonCancel_Click;

            Name = "FeedbackDialog";
            Text = UIElementsTexts.CaptionSendFeedback;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(382, 267);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            CancelButton = buttonCancel;
            Controls.Add(labelFeedbackType);
            Controls.Add(comboBoxFeedbackType);
            Controls.Add(labelDescription);
            Controls.Add(labelRequired);
            Controls.Add(textBoxDescription);
            Controls.Add(labelMeetingId);
            Controls.Add(textBoxMeetingId);
            Controls.Add(buttonSubmit);
            Controls.Add(buttonCancel);

            ResumeLayout(false);
            PerformLayout();
        }
    }
}
