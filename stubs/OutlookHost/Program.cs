// Stand-in for Outlook as the add-in's host: creates the add-in module, connects it to the stand-in Outlook
// application, raises its start-up events, shows the explorer window and, on closing, the shutdown events.
using System;
using System.Windows.Forms;
using ADXAddIn8x8;

namespace OutlookHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Services.ServiceRedirect.Register();
            Application.Run(Connect(new AddinModule(), new OutlookApplication()));
        }

        /// <summary>
        /// Connects the module as Outlook does; start-up completes when the explorer is first shown.
        /// </summary>
        public static ExplorerForm Connect(AddinModule module, OutlookApplication application)
        {
            module.ConnectHost(OfficeProxy.Create(application, "Microsoft.Office.Interop.Outlook._Application"), "Outlook", "16.0.0.0");
            module.RaiseAddinInitialize();
            var explorer = new ExplorerForm(module, application);
            explorer.Shown += (s, e) => module.RaiseAddinStartupComplete();
            return explorer;
        }
    }
}
