using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Office.Core;
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Only the members used here are declared; each is bound by DispId, so the ids must match
    /// Outlook's type library, not the declaration order.
    /// </summary>
    [Guid("00063001-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface _Application
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(274)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Outlook.Inspector ActiveInspector();

        [DispId(283)]
        Microsoft.Office.Core.LanguageSettings LanguageSettings { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(283)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Values follow declaration order from 0 and must stay in the type library's order.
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

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlRecurrenceState")]
    public enum OlRecurrenceState
    {
        olApptNotRecurring,
        olApptMaster,
        olApptOccurrence,
        olApptException
    }
}
