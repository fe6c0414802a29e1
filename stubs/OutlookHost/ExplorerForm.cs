// Stand-in for Outlook's explorer window: the add-in's explorer ribbon tabs, each group's menu listing its buttons
// with their current caption and visibility, and a calendar of appointments opened in inspector windows.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OutlookHost
{
    public class ExplorerForm : Form
    {
        private readonly ADXAddinModule _module;
        private readonly OutlookApplication _application;
        private readonly ListBox listAppointments = new ListBox { Name = "listAppointments", Dock = DockStyle.Fill };
        private readonly List<Appointment> _appointments = new List<Appointment>();

        public ExplorerForm(ADXAddinModule module, OutlookApplication application)
        {
            _module = module;
            _application = application;
            Text = "Outlook";
            Size = new Size(640, 420);

            var ribbon = new TabControl { Dock = DockStyle.Top, Height = 80 };
            foreach (var tab in module.GetRibbonTabs(ADXRibbons.msrOutlookExplorer))
            {
                var page = new TabPage(tab.IdMso);
                var groups = new FlowLayoutPanel { Dock = DockStyle.Fill };
                // Only menus inside the tab's groups get a button here, so other controls of a
                // group are not shown, unlike Office's ribbon, which shows every visible control
                // of a group.
                foreach (var menu in tab.Controls.OfType<ADXRibbonGroup>().SelectMany(g => g.Controls.OfType<ADXRibbonMenu>()))
                {
                    var button = new Button { Text = menu.Caption, AutoSize = true };
                    button.Click += (s, e) => BuildMenu(menu).Show(button, new Point(0, button.Height));
                    groups.Controls.Add(button);
                }
                page.Controls.Add(groups);
                ribbon.TabPages.Add(page);
            }

            var calendar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            var buttonNew = new Button { Text = "New Appointment", AutoSize = true };
            buttonNew.Click += (s, e) => OpenAppointment(new Appointment(null) { Subject = "Appointment " + (_appointments.Count + 1) });
            var buttonOpen = new Button { Text = "Open", AutoSize = true };
            buttonOpen.Click += (s, e) =>
            {
                if (listAppointments.SelectedIndex >= 0)
                {
                    OpenAppointment(_appointments[listAppointments.SelectedIndex]);
                }
            };
            calendar.Controls.AddRange(new Control[] { buttonNew, buttonOpen });
            Controls.Add(listAppointments);
            Controls.Add(calendar);
            Controls.Add(ribbon);

            FormClosing += (s, e) => _module.RaiseAddinBeginShutdown();
            FormClosed += (s, e) => _module.RaiseQuit();
        }

        /// <summary>
        /// The menu's buttons as they are now; a click raises the button's OnClick with this explorer as context.
        /// </summary>
        public ContextMenuStrip BuildMenu(ADXRibbonMenu menu)
        {
            var strip = new ContextMenuStrip();
            foreach (var ribbonButton in menu.Controls.OfType<ADXRibbonButton>())
            {
                var item = new ToolStripMenuItem(ribbonButton.Caption) { Visible = ribbonButton.Visible };
                item.Click += (s, e) => ribbonButton.RaiseClick(this);
                strip.Items.Add(item);
            }
            return strip;
        }

        public InspectorForm OpenAppointment(Appointment appointment)
        {
            if (!_appointments.Contains(appointment))
            {
                _appointments.Add(appointment);
                listAppointments.Items.Add(appointment.Subject ?? "(no subject)");
            }
            var inspector = new InspectorForm(_module, _application, appointment);
            inspector.FormClosed += (s, e) => _application.ActiveInspectorItem = null;
            inspector.Show(this);
            return inspector;
        }
    }
}
