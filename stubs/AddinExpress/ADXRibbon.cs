// Stand-in for Add-in Express's ribbon components (assembly AddinExpress.MSO.2005): tab, group, menu and button with
// the properties and events AddinModule uses. The host reads them to draw its ribbon, and calls RaiseClick and
// RaisePropertyChanging where Office would call the ribbon's onAction and getVisible-style callbacks.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public delegate void ADXRibbonPropertyChanging_EventHandler(object sender, ADXRibbonPropertyChangingEventArgs e);

    /// <summary>
    /// The Office ribbons a control is shown on.
    /// </summary>
    [System.Flags]
    public enum ADXRibbons
    {
        msrOutlookExplorer = 1,
        msrOutlookAppointment = 2
    }

    public enum ADXRibbonXControlSize
    {
        Regular,
        Large
    }

    public enum ADXRibbonControlPropertyType
    {
        Visible
    }

    /// <summary>
    /// The control Office passes to a ribbon callback; Context is the explorer or inspector window it was used in.
    /// </summary>
    public interface IRibbonControl
    {
        object Context { get; }

        string Id { get; }
    }

    public class ADXRibbonPropertyChangingEventArgs : System.EventArgs
    {
        public ADXRibbonPropertyChangingEventArgs(ADXRibbonControlPropertyType propertyType, object context, object value)
        {
            PropertyType = propertyType;
            Context = context;
            Value = value;
        }

        public ADXRibbonControlPropertyType PropertyType { get; private set; }

        public object Context { get; private set; }

        /// <summary>
        /// The value Office is about to use; handlers may replace it.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// What every ribbon component has: its place in the module's container, an Id and the ribbons it is shown on.
    /// </summary>
    public abstract class ADXRibbonComponent : Component
    {
        protected ADXRibbonComponent(IContainer container)
        {
            container.Add(this);
        }

        public string Id { get; set; }

        public ADXRibbons Ribbons { get; set; }
    }

    /// <summary>
    /// A ribbon component holding others: a tab its groups, a group its menus and buttons, a menu its buttons.
    /// </summary>
    public abstract class ADXRibbonContainerComponent : ADXRibbonComponent
    {
        protected ADXRibbonContainerComponent(IContainer container) : base(container)
        {
        }

        public List<ADXRibbonComponent> Controls { get; } = new List<ADXRibbonComponent>();
    }

    public class ADXRibbonTab : ADXRibbonContainerComponent
    {
        public ADXRibbonTab(IContainer container) : base(container)
        {
        }

        /// <summary>
        /// The built-in Office tab the controls are added to.
        /// </summary>
        public string IdMso { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonContainerComponent
    {
        public ADXRibbonGroup(IContainer container) : base(container)
        {
        }

        public string Caption { get; set; }

        public Color ImageTransparentColor { get; set; }

        /// <summary>
        /// The built-in Office group this one follows on its tab.
        /// </summary>
        public string InsertAfterIdMso { get; set; }

        public event ADXRibbonPropertyChanging_EventHandler PropertyChanging;

        /// <summary>
        /// Asks the group's handlers for a property in a window (context); value is the one the host would use, and
        /// the value the handlers leave is returned.
        /// </summary>
        public object RaisePropertyChanging(ADXRibbonControlPropertyType propertyType, object context, object value)
        {
            ADXRibbonPropertyChangingEventArgs e = new ADXRibbonPropertyChangingEventArgs(propertyType, context, value);
            PropertyChanging?.Invoke(this, e);
            return e.Value;
        }
    }

    public class ADXRibbonMenu : ADXRibbonContainerComponent
    {
        public ADXRibbonMenu(IContainer container) : base(container)
        {
        }

        public string Caption { get; set; }

        /// <summary>
        /// Index into ImageList.
        /// </summary>
        public int Image { get; set; }

        public ImageList ImageList { get; set; }

        public Color ImageTransparentColor { get; set; }

        public ADXRibbonXControlSize Size { get; set; }
    }

    public class ADXRibbonButton : ADXRibbonComponent
    {
        public ADXRibbonButton(IContainer container) : base(container)
        {
        }

        public string Caption { get; set; }

        /// <summary>
        /// Index into ImageList.
        /// </summary>
        public int Image { get; set; }

        public ImageList ImageList { get; set; }

        public Color ImageTransparentColor { get; set; }

        public ADXRibbonXControlSize Size { get; set; }

        public bool Visible { get; set; } = true;

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// A click on the button in a window (context).
        /// </summary>
        public void RaiseClick(object context)
        {
            OnClick?.Invoke(this, new RibbonControl(Id, context), false);
        }

        private class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id, object context)
            {
                Id = id;
                Context = context;
            }

            public object Context { get; private set; }

            public string Id { get; private set; }
        }
    }
}
