/*
 * Runs the add-in inside the OutlookHost program for UI tests. The constructor sets the add-in's
 * log level in the registry and drops any stored refresh token. It then connects the module to the
 * application, shows the explorer and pumps messages until the client has user info. Helpers find
 * and click ribbon menu buttons and open appointments in an inspector with a chosen editor. Modal
 * dialogs are handled by a timer that fires during the dialog's own message loop.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ADXAddIn8x8;
using AddinExpress.MSO;
using Common.RegistryOperations;
using Microsoft.Win32;
using OutlookHost;

namespace Tests
{
    /// <summary>
    /// The add-in in the stand-in Outlook, started as the host program starts it.
    /// </summary>
    public class Host
    {
        public readonly AddinModule Module = new AddinModule();
        public readonly OutlookApplication Application = new OutlookApplication();
        public readonly ExplorerForm Explorer;

        public Host()
        {
            // CreateSubKey opens the key or creates it, so a first run on a machine also works.
            using (var key = Registry.CurrentUser.CreateSubKey(UtilityClass.FenvevioRegistryPath))
            {
                // An int value is written as a DWORD.
                key.SetValue("LogLevel", 1);
            }
            // Removed before connecting so that a token from an earlier run is not read at
            // start-up.
            ForgetRefreshToken();
            Explorer = OutlookHost.Program.Connect(Module, Application);
            Explorer.Show();
            // Pump ends after its limit without failing, so a test must still check the state it
            // waited for.
            Pump(() => AddinModule.Client != null && AddinModule.Client.UserInfo != null);
        }

        public static void ForgetRefreshToken()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(UtilityClass.FenvevioRegistryPath))
            {
                // Passing false means a missing value is ignored instead of throwing.
                key.DeleteValue("RefreshToken", false);
            }
        }

        public static void Pump(Func<bool> done)
        {
            // At most 300 rounds of 20 ms sleep, about 6 seconds plus event handling. DoEvents
            // lets window messages and timers run on this thread while it waits.
            for (int i = 0; i < 300 && !done(); i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public ADXRibbonButton[] MenuButtons(string tabIdMso)
        {
            // First throws if no tab has that IdMso. Only buttons inside menus inside groups are
            // returned, not buttons placed directly in a group.
            return Module.GetRibbonTabs(ADXRibbons.msrOutlookExplorer).First(t => t.IdMso == tabIdMso).Controls.OfType<ADXRibbonGroup>()
                .SelectMany(g => g.Controls.OfType<ADXRibbonMenu>()).SelectMany(m => m.Controls.OfType<ADXRibbonButton>()).ToArray();
        }

        public void ClickMenu(string tabIdMso, string caption)
        {
            // The first button whose caption matches is clicked; none throws.
            MenuButtons(tabIdMso).First(b => b.Caption == caption).RaiseClick(Explorer);
        }

        public InspectorForm Open(Appointment appointment, bool plainText = false)
        {
            // After opening, the combo named comboEditor is set to index 1 for plain text and 0
            // otherwise.
            InspectorForm inspector = Explorer.OpenAppointment(appointment);
            ((ComboBox)inspector.Controls.Find("comboEditor", true)[0]).SelectedIndex = plainText ? 1 : 0;
            return inspector;
        }

        public static void Click(InspectorForm inspector)
        {
            // Clicks the inspector's first ribbon button.
            inspector.ClickRibbonButton(inspector.RibbonButtons.First());
        }

        /// <summary>
        /// Lets the next modal window of the given type name be handled while the action shows it.
        /// </summary>
        public static void WithDialog(string typeName, Action<Form> handle, Action show)
        {
            // A Windows Forms timer ticks through the thread's message loop, so it still fires
            // while show blocks inside the dialog's modal loop. It polls every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Forms are matched by type name, and only visible ones count.
                Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (form != null)
                {
                    // The timer is stopped before handle, so a later tick cannot handle the same
                    // form again while handle runs.
                    timer.Stop();
                    handle(form);
                }
            };
            timer.Start();
            show();
            // Disposed once show returns. If no matching dialog appeared, handle never ran.
            timer.Dispose();
        }

        /// <summary>
        /// Runs the action and closes the message box it shows, returning the box's text.
        /// </summary>
        public static string MessageOf(Action show)
        {
            string text = null;
            WithDialog("MessageBoxForm", form =>
            {
                // Reads the form's private msgbox_text field. text stays null if no message box
                // appeared.
                text = (string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                form.Close();
            }, show);
            return text;
        }

        /// <summary>
        /// Find searches nested controls too. The index throws if no control has the name, and the
        /// cast throws if it is not a Button.
        /// </summary>
        public static void ClickButton(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }
    }
}
