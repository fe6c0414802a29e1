/*
 * Dialog that edits one setting, the Logger level, through a three-item drop-down list whose index
 * maps onto LogLevels. LoadSettings copies Logger.LoggerLevel into the list at construction and
 * again each time the form becomes visible, so edits that were cancelled do not carry over. On OK,
 * ApplySettings writes the level back, logs the change and has the ServerHandler save. View Log
 * opens the log without closing the dialog.
 */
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

        /// <summary>
        /// Used only in ApplySettings to save the settings.
        /// </summary>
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
            // Only showing reloads the level; hiding the form does not.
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
            // IndexOf returns -1 for an unknown level. For example, LEVEL_MED gives index 1, which
            // selects "Medium".
            int index = Array.IndexOf(LogLevels, Logger.LoggerLevel);
            comboBoxLogLevel.SelectedIndex = index >= 0 ? index : LogLevels.Length - 1;
        }

        /// <summary>
        /// The level takes effect at once and is written to the registry with the other settings.
        /// </summary>
        private void ApplySettings()
        {
            // SelectedIndex is always 0 to 2, because LoadSettings always selects an item and a
            // DropDownList cannot be cleared by the user.
            Logger.LoggerLevel = LogLevels[comboBoxLogLevel.SelectedIndex];
            Logger.LogInfo("Log level set to " + Logger.LoggerLevel);
            // Saves only after the new level is in effect.
            client.SaveInfoToRegistry();
        }

        private void buttonViewLog_Click(object sender, EventArgs e)
        {
            Logger.View();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // If ApplySettings throws, Close is never reached and the dialog stays open.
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
            this.groupBoxLogging = new GroupBox();
            this.labelLogLevel = new Label();
            this.comboBoxLogLevel = new ComboBox();
            this.buttonViewLog = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupBoxLogging.SuspendLayout();
            this.SuspendLayout();

            this.labelLogLevel.Name = "labelLogLevel";
            this.labelLogLevel.Text = GlobalTexts.LogLevel;
            this.labelLogLevel.AutoSize = true;
            this.labelLogLevel.Location = new Point(12, 28);

            this.comboBoxLogLevel.Name = "comboBoxLogLevel";
            this.comboBoxLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLogLevel.Items.AddRange(new object[] { "Low", "Medium", "High" });
            this.comboBoxLogLevel.Location = new Point(110, 24);
            this.comboBoxLogLevel.Size = new Size(120, 21);
            this.comboBoxLogLevel.TabIndex = 0;

            this.buttonViewLog.Name = "buttonViewLog";
            this.buttonViewLog.Text = GlobalTexts.ViewLog;
            this.buttonViewLog.Location = new Point(240, 23);
            this.buttonViewLog.Size = new Size(90, 23);
            this.buttonViewLog.TabIndex = 1;
            this.buttonViewLog.Click += new System.EventHandler(this.buttonViewLog_Click);

            this.groupBoxLogging.Name = "groupBoxLogging";
            this.groupBoxLogging.Text = GlobalTexts.Logging;
            this.groupBoxLogging.Location = new Point(12, 12);
            this.groupBoxLogging.Size = new Size(345, 62);
            this.groupBoxLogging.Controls.Add(this.labelLogLevel);
            this.groupBoxLogging.Controls.Add(this.comboBoxLogLevel);
            this.groupBoxLogging.Controls.Add(this.buttonViewLog);

            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = GlobalTexts.OK;
            this.buttonOK.Location = new Point(201, 86);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = GlobalTexts.Cancel;
            this.buttonCancel.Location = new Point(282, 86);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            this.Name = "Configure5Dialogs";
            this.Text = GlobalTexts.Settings;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(369, 121);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxLogging);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);

            this.groupBoxLogging.ResumeLayout(false);
            this.groupBoxLogging.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
