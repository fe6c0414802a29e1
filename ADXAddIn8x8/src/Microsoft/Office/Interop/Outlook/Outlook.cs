/*
 * Declares a subset of Outlook's COM interfaces and enums as embedded interop types, marked with
 * TypeIdentifier. They cover the application's active inspector and language settings, an
 * inspector's command bars, current item and Word editor, and an appointment's body, location,
 * response, recurrence and inspector. Each member carries the dispatch id of the COM member it
 * maps to.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Office.Core;
namespace Microsoft.Office.Interop.Outlook
{
    [Guid("00063001-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface _Application
    {
        /// <summary>
        /// Returns the inspector window currently in front, or null when no inspector is open.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(274)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Outlook.Inspector ActiveInspector();

        /// <summary>
        /// Indexed by MsoAppLanguageID, for example msoLanguageIDUI, to read a language id of the
        /// Office installation.
        /// </summary>
        [DispId(283)]
        Microsoft.Office.Core.LanguageSettings LanguageSettings { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(283)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// The window an item is opened in. CurrentItem and WordEditor are variants in the type
    /// library, so they come back as dynamic: CurrentItem is read with "as AppointmentItem",
    /// WordEditor is Word's Document of the item's body.
    /// </summary>
    [Guid("00063005-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface Inspector
    {
        /// <summary>
        /// Gives access to this inspector's ribbon state through CommandBars.GetPressedMso.
        /// </summary>
        [DispId(8448)]
        Microsoft.Office.Core.CommandBars CommandBars { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8448)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(8450)]
        dynamic CurrentItem { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8450)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(8463)]
        dynamic WordEditor { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8463)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    /// <summary>
    /// A calendar item. GetInspector is a property in the type library although its name reads
    /// like a method.
    /// </summary>
    [Guid("00063033-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface AppointmentItem
    {
        /// <summary>
        /// Plain text of the item. Setting it replaces the whole body text.
        /// </summary>
        [DispId(37120)]
        string Body { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(37120)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(37120)] [param: MarshalAs(UnmanagedType.BStr), In] set; }

        [DispId(33288)]
        string Location { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(33288)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(33288)] [param: MarshalAs(UnmanagedType.BStr), In] set; }

        /// <summary>
        /// olResponseOrganized marks a meeting that the current user organizes.
        /// </summary>
        [DispId(33304)]
        Microsoft.Office.Interop.Outlook.OlResponseStatus ResponseStatus { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(33304)] get; }

        [DispId(33315)]
        bool IsRecurring { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(33315)] get; }

        /// <summary>
        /// olApptMaster is the series itself. olApptOccurrence and olApptException are single
        /// instances of a recurring series, the latter one that was changed.
        /// </summary>
        [DispId(62789)]
        Microsoft.Office.Interop.Outlook.OlRecurrenceState RecurrenceState { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(62789)] get; }

        [DispId(61502)]
        Microsoft.Office.Interop.Outlook.Inspector GetInspector { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(61502)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Implicit values run from 0 to 5 in declaration order and must match Outlook's constants, so
    /// the order of these members must not change.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlResponseStatus")]
    public enum OlResponseStatus
    {
        olResponseNone,
        olResponseOrganized,
        olResponseTentative,
        olResponseAccepted,
        olResponseDeclined,
        olResponseNotResponded
    }

    /// <summary>
    /// Implicit values run from 0 to 3 in declaration order, which must match Outlook's constants.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlRecurrenceState")]
    public enum OlRecurrenceState
    {
        olApptNotRecurring,
        olApptMaster,
        olApptOccurrence,
        olApptException
    }
}
