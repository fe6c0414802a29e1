// Stand-in for Add-in Express's ADXOutlookAppEvents (assembly AddinExpress.MSO.2005): the component that passes
// Outlook application events to the module. The host raises them through ADXAddinModule.RaiseNewInspector/RaiseQuit.
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    public delegate void ADXOlInspector_EventHandler(object sender, object inspector, string folderName);

    public class ADXOutlookAppEvents : Component
    {
        public ADXOutlookAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler Quit;
        public event ADXOlInspector_EventHandler NewInspector;

        internal void RaiseQuit()
        {
            Quit?.Invoke(this, EventArgs.Empty);
        }

        internal void RaiseNewInspector(object inspector, string folderName)
        {
            NewInspector?.Invoke(this, inspector, folderName);
        }
    }
}
