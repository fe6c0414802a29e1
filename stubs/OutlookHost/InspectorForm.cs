// Stand-in for Outlook's appointment inspector: a window over one appointment with its subject, location and
// body, a choice of response status, recurrence state and editor, and the add-in's appointment ribbon groups.
// The add-in sees it as Outlook's Inspector through Proxy.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OutlookHost
{
    public class InspectorForm : Form
    {
        private readonly ADXAddinModule _module;
        private readonly OutlookApplication _application;
        private readonly OfficeCommandBars _commandBars = new OfficeCommandBars();
        private readonly FlowLayoutPanel _ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40 };
        private readonly Dictionary<Button, ADXRibbonButton> _buttons = new Dictionary<Button, ADXRibbonButton>();
        private readonly TextBox textSubject = new TextBox { Name = "textSubject", Width = 400 };
        private readonly TextBox textLocation = new TextBox { Name = "textLocation", Width = 400 };
        private readonly TextBox textBody = new TextBox { Name = "textBody", Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };
        private readonly ComboBox comboResponse = new ComboBox { Name = "comboResponse", DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        private readonly ComboBox comboRecurrence = new ComboBox { Name = "comboRecurrence", DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        private readonly ComboBox comboEditor = new ComboBox { Name = "comboEditor", DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };

        public InspectorForm(ADXAddinModule module, OutlookApplication application, Appointment appointment)
        {
            _module = module;
            _application = application;
            Appointment = appointment;
            Proxy = OfficeProxy.Create(this, "Microsoft.Office.Interop.Outlook.Inspector");
            appointment.GetInspector = this;
            Text = "Appointment";
            StartPosition = FormStartPosition.Manual;
            Bounds = new Rectangle(660, 0, 600, 560);

            var fields = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 150 };
            foreach (var field in new Control[] { textSubject, textLocation, comboResponse, comboRecurrence, comboEditor })
            {
                fields.Controls.Add(new Label { Text = field.Name.Substring(field.Name.StartsWith("text") ? 4 : 5), Width = 80 });
                fields.Controls.Add(field);
                fields.SetFlowBreak(field, true);
            }
            comboResponse.Items.AddRange(Enum.GetNames(OfficeProxy.Interop("Microsoft.Office.Interop.Outlook.OlResponseStatus")));
            comboRecurrence.Items.AddRange(Enum.GetNames(OfficeProxy.Interop("Microsoft.Office.Interop.Outlook.OlRecurrenceState")));
            comboEditor.Items.AddRange(new object[] { "HTML", "Plain text" });
            // Response and recurrence can be picked freely here and are written back to the item,
            // while in Outlook both are read-only states of the appointment.
            comboResponse.SelectedIndex = appointment.ResponseStatus;
            comboRecurrence.SelectedIndex = appointment.RecurrenceState;
            comboEditor.SelectedIndex = 0;
            textSubject.Text = appointment.Subject;
            PullFromItem();

            Controls.Add(textBody);
            Controls.Add(fields);
            Controls.Add(_ribbon);
            foreach (var tab in module.GetRibbonTabs(ADXRibbons.msrOutlookAppointment))
            {
                foreach (var group in tab.Controls.OfType<ADXRibbonGroup>())
                {
                    foreach (var ribbonButton in group.Controls.OfType<ADXRibbonButton>())
                    {
                        // Only plain buttons of each group are shown here; menus and other group
                        // controls are left out, unlike Office's ribbon.
                        var button = new Button { Name = "ribbon_" + ribbonButton.Id, AutoSize = true, Tag = group };
                        button.Click += (s, e) => ClickRibbonButton(button);
                        _buttons.Add(button, ribbonButton);
                        _ribbon.Controls.Add(button);
                    }
                }
            }
            comboResponse.SelectedIndexChanged += (s, e) => { PushToItem(); RefreshRibbon(); };
            comboRecurrence.SelectedIndexChanged += (s, e) => { PushToItem(); RefreshRibbon(); };
            comboEditor.SelectedIndexChanged += (s, e) => PushToItem();
            Activated += (s, e) => _application.ActiveInspectorItem = this;
            _application.ActiveInspectorItem = this;
            module.RaiseNewInspector(Proxy, "Calendar");
            RefreshRibbon();
        }

        public Appointment Appointment { get; private set; }

        /// <summary>
        /// This window as Outlook's Inspector.
        /// </summary>
        public object Proxy { get; private set; }

        public IEnumerable<Button> RibbonButtons => _buttons.Keys;

        // Inspector
        public OfficeCommandBars CommandBars => _commandBars;
        public object CurrentItem => OfficeProxy.Create(Appointment, "Microsoft.Office.Interop.Outlook.AppointmentItem");
        public object WordEditor => OfficeProxy.Create(Appointment.Document, "Microsoft.Office.Interop.Word.Document");

        /// <summary>
        /// Asks each group whether it is shown for this item, and shows its buttons' captions.
        /// </summary>
        public void RefreshRibbon()
        {
            foreach (var pair in _buttons)
            {
                var group = (ADXRibbonGroup)pair.Key.Tag;
                pair.Key.Visible = (bool)group.RaisePropertyChanging(ADXRibbonControlPropertyType.Visible, Proxy, pair.Value.Visible);
                pair.Key.Text = pair.Value.Caption;
            }
        }

        public void ClickRibbonButton(Button button)
        {
            PushToItem();
            _buttons[button].RaiseClick(Proxy);
            // Only location and body are read back after a click, so changes the add-in makes to
            // the subject, response or recurrence stay unseen here, unlike Outlook's inspector,
            // which shows the item's current values.
            PullFromItem();
            RefreshRibbon();
        }

        private void PushToItem()
        {
            Appointment.Subject = textSubject.Text;
            Appointment.Location = textLocation.Text;
            Appointment.Body = textBody.Text;
            Appointment.ResponseStatus = comboResponse.SelectedIndex;
            Appointment.RecurrenceState = comboRecurrence.SelectedIndex;
            _commandBars.PlainText = comboEditor.SelectedIndex == 1;
        }

        private void PullFromItem()
        {
            textLocation.Text = Appointment.Location;
            textBody.Text = Appointment.Body;
        }
    }
}
