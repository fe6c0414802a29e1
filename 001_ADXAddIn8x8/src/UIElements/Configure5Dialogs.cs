using System;
using System.Drawing;
using System.Windows.Forms;
using ADXAddIn8x8;
using Common;
using TextResources;

namespace UIElements
{
    /// <summary>
    /// Settings dialog: log level and a link to the log. AddinModule keeps one instance and shows
    /// it modally on every click, so the current level is read again each time the dialog becomes
    /// visible. Only OK changes anything; Cancel and the close box leave the settings as they were.
    /// </summary>
    public class Configure5Dialogs : Form
    {
        /// <summary>
        /// Levels in the order of the combo box items, so the selected index picks the level.
        /// </summary>
        private static readonly int[] LogLevels = { Logger.LEVEL_LOW, Logger.LEVEL_MED, Logger.LEVEL_HIGH };

        private readonly ServerHandler client;

        private GroupBox groupBoxLogging;
        private Label labelLogLevel;
        private ComboBox comboBoxLogLevel;
        private Button buttonViewLog;
        private Button buttonOK;
        private Button buttonCancel;

        public Configure5Dialogs(ServerHandler client)
        {
            this.client = client;
            InitializeComponent();
            LoadSettings();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                LoadSettings();
            }
        }

        /// <summary>
        /// Selects the current level; a stored value outside the known levels shows as the highest.
        /// </summary>
        private void LoadSettings()
        {
            int index = Array.IndexOf(LogLevels, Logger.LoggerLevel);
            comboBoxLogLevel.SelectedIndex = index >= 0 ? index : LogLevels.Length - 1;
        }

        /// <summary>
        /// The level takes effect at once and is written to the registry with the other settings.
        /// </summary>
        private void ApplySettings()
        {
            Logger.LoggerLevel = LogLevels[comboBoxLogLevel.SelectedIndex];
            Logger.LogInfo("Log level set to " + Logger.LoggerLevel);
            client.SaveInfoToRegistry();
        }

        private void buttonViewLog_Click(object sender, EventArgs e)
        {
            Logger.View();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            ApplySettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            groupBoxLogging = new GroupBox();
            labelLogLevel = new Label();
            comboBoxLogLevel = new ComboBox();
            buttonViewLog = new Button();
            buttonOK = new Button();
            buttonCancel = new Button();
            groupBoxLogging.SuspendLayout();
            SuspendLayout();

            labelLogLevel.Name = "labelLogLevel";
            labelLogLevel.Text = GlobalTexts.LogLevel;
            labelLogLevel.AutoSize = true;
            labelLogLevel.Location = new Point(12, 28);

            comboBoxLogLevel.Name = "comboBoxLogLevel";
            comboBoxLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLogLevel.Items.AddRange(new object[] { "Low", "Medium", "High" });
            comboBoxLogLevel.Location = new Point(110, 24);
            comboBoxLogLevel.Size = new Size(120, 21);
            comboBoxLogLevel.TabIndex = 0;

            buttonViewLog.Name = "buttonViewLog";
            buttonViewLog.Text = GlobalTexts.ViewLog;
            buttonViewLog.Location = new Point(240, 23);
            buttonViewLog.Size = new Size(90, 23);
            buttonViewLog.TabIndex = 1;
            buttonViewLog.Click += buttonViewLog_Click;

            groupBoxLogging.Name = "groupBoxLogging";
            groupBoxLogging.Text = GlobalTexts.Logging;
            groupBoxLogging.Location = new Point(12, 12);
            groupBoxLogging.Size = new Size(345, 62);
            groupBoxLogging.Controls.Add(labelLogLevel);
            groupBoxLogging.Controls.Add(comboBoxLogLevel);
            groupBoxLogging.Controls.Add(buttonViewLog);

            buttonOK.Name = "buttonOK";
            buttonOK.Text = GlobalTexts.OK;
            buttonOK.Location = new Point(201, 86);
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Click += buttonOK_Click;

            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = GlobalTexts.Cancel;
            buttonCancel.Location = new Point(282, 86);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Click += buttonCancel_Click;

            Name = "Configure5Dialogs";
            Text = GlobalTexts.Settings;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(369, 121);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.Add(groupBoxLogging);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);

            groupBoxLogging.ResumeLayout(false);
            groupBoxLogging.PerformLayout();
            ResumeLayout(false);
        }
    }
}
