// Stand-in for Outlook's application and items as the add-in sees them (through OfficeProxy): the application
// (active inspector, language settings), the appointment item over an inspector window, and the inspector's
// command bars.
using System.Globalization;

namespace OutlookHost
{
    public class OutlookApplication
    {
        /// <summary>
        /// The inspector in front, set by the inspector windows as they are activated.
        /// </summary>
        public InspectorForm ActiveInspectorItem { get; set; }

        public InspectorForm ActiveInspector()
        {
            return ActiveInspectorItem;
        }

        public OfficeLanguageSettings LanguageSettings { get; } = new OfficeLanguageSettings();
    }

    /// <summary>
    /// Outlook's interface language is the current UI culture.
    /// </summary>
    public class OfficeLanguageSettings
    {
        // LanguageSettings[Id]
        public int get_LanguageID(int Id)
        {
            return CultureInfo.CurrentUICulture.LCID;
        }
    }

    public class Appointment
    {
        public Appointment(InspectorForm inspector)
        {
            GetInspector = inspector;
        }

        /// <summary>
        /// The body is the text of the inspector's editor.
        /// </summary>
        public WordDocument Document { get; } = new WordDocument();

        public string Subject { get; set; }

        public string Body
        {
            get { return Document.Text; }
            set { Document.Text = value; }
        }

        public string Location { get; set; }
        /// <summary>
        /// Outlook's OlResponseStatus and OlRecurrenceState values.
        /// </summary>
        public int ResponseStatus { get; set; }
        public int RecurrenceState { get; set; }
        public bool IsRecurring => RecurrenceState != 0;
        public InspectorForm GetInspector { get; internal set; }
    }

    /// <summary>
    /// Answers whether the plain text format button is pressed.
    /// </summary>
    public class OfficeCommandBars
    {
        public bool PlainText { get; set; }

        public bool GetPressedMso(string idMso)
        {
            return idMso == "MessageFormatPlainText" && PlainText;
        }
    }
}
