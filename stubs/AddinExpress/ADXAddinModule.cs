// Stand-in for Add-in Express's ADXAddinModule (assembly AddinExpress.MSO.2005): the base class of the add-in module,
// its registration under Outlook's add-in key, and the calls Outlook and Add-in Express make on a module.
//
// Host-facing API, for a program that plays Outlook's part (stubs/OutlookHost) and for tests:
//   module.ConnectHost(application, "Outlook", "16.0.0.0")   sets HostApplication, HostName, HostVersion,
//                                                            HostMajorVersion and makes the module CurrentInstance
//   module.RaiseAddinInitialize(), RaiseAddinStartupComplete(), RaiseAddinBeginShutdown()
//   module.RaiseNewInspector(inspector, folderName), RaiseQuit()
//                                                            on every ADXOutlookAppEvents in GetContainer()
//   module.GetRibbonTabs(ADXRibbons.msrOutlookExplorer)      the tabs in GetContainer() shown on that ribbon; their
//                                                            Controls hold groups, a group's menus and buttons, a
//                                                            menu's buttons
//   button.RaiseClick(context)                               OnClick with an IRibbonControl carrying context
//   group.RaisePropertyChanging(type, context, value)        PropertyChanging; returns e.Value as the handlers left it
//   GetOutlookWindowHandle(window)                           the Handle of a window object that is an IWin32Window
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);

    [Flags]
    public enum ADXOfficeHostApp
    {
        ohaOutlook = 1
    }

    public class ADXAddinModule : Component
    {
        // Outlook reads the add-ins to load from here: LoadBehavior 3 loads the add-in at start-up.
        private const string OutlookAddinsKey = @"Software\Microsoft\Office\Outlook\Addins\";

        private static ADXAddinModule currentInstance;

        public static ADXAddinModule CurrentInstance
        {
            get { return currentInstance; }
        }

        public string AddinName { get; set; }

        public string Description { get; set; }

        public bool RegisterForAllUsers { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public object HostApplication { get; private set; }

        public string HostName { get; private set; }

        public string HostVersion { get; private set; }

        public int HostMajorVersion { get; private set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;

        /// <summary>
        /// The container holding the module's ribbon and event components; modules override it.
        /// </summary>
        public virtual IContainer GetContainer()
        {
            return Container;
        }

        /// <summary>
        /// Removes command bar controls from the host. The ribbon controls here belong to the
        /// module's container, so there is nothing to remove.
        /// </summary>
        public virtual void UninstallControls()
        {
        }

        /// <summary>
        /// The window handle of an Outlook explorer or inspector. Window objects that are not an
        /// IWin32Window give IntPtr.Zero.
        /// </summary>
        public IntPtr GetOutlookWindowHandle(object window)
        {
            IWin32Window win32Window = window as IWin32Window;
            return win32Window != null ? win32Window.Handle : IntPtr.Zero;
        }

        public static void ADXRegister(Type t)
        {
            string progId = Marshal.GenerateProgIdForType(t);
            string name;
            string description;
            // The names are set by the module's InitializeComponent, so an instance is made to read them.
            using (ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(t))
            {
                name = module.AddinName ?? progId;
                description = module.Description ?? string.Empty;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OutlookAddinsKey + progId))
            {
                key.SetValue("FriendlyName", name);
                key.SetValue("Description", description);
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(OutlookAddinsKey + Marshal.GenerateProgIdForType(t), false);
        }

        #region Host

        public void ConnectHost(object application, string hostName, string hostVersion)
        {
            HostApplication = application;
            HostName = hostName;
            HostVersion = hostVersion;
            HostMajorVersion = int.Parse(hostVersion.Split('.')[0], CultureInfo.InvariantCulture);
            currentInstance = this;
        }

        public void RaiseAddinInitialize()
        {
            AddinInitialize?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseAddinStartupComplete()
        {
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseAddinBeginShutdown()
        {
            AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseNewInspector(object inspector, string folderName)
        {
            foreach (ADXOutlookAppEvents events in ContainerComponents().OfType<ADXOutlookAppEvents>())
            {
                events.RaiseNewInspector(inspector, folderName);
            }
        }

        public void RaiseQuit()
        {
            foreach (ADXOutlookAppEvents events in ContainerComponents().OfType<ADXOutlookAppEvents>())
            {
                events.RaiseQuit();
            }
        }

        public IEnumerable<ADXRibbonTab> GetRibbonTabs(ADXRibbons ribbons)
        {
            return ContainerComponents().OfType<ADXRibbonTab>().Where(tab => (tab.Ribbons & ribbons) != 0);
        }

        private IEnumerable<IComponent> ContainerComponents()
        {
            IContainer container = GetContainer();
            return container == null ? Enumerable.Empty<IComponent>() : container.Components.Cast<IComponent>();
        }

        #endregion Host

        protected override void Dispose(bool disposing)
        {
            if (currentInstance == this)
            {
                currentInstance = null;
            }
            base.Dispose(disposing);
        }
    }
}
