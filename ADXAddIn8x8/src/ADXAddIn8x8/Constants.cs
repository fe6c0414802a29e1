/*
 * Shared enums and delegate types. Each delegate name gives its return type, then its parameters:
 * Void_String takes one string and returns nothing, while Bool_outString returns a bool and fills
 * an out string. The enums list SsoClient targets, ExecutionContext values and
 * AppointmentVMButtonText states.
 */
using System;

namespace ADXAddIn8x8
{
    internal enum SsoClient
    {
        Outlook,
        Vod
    }

    public enum ExecutionContext
    {
        User,
        Startup,
        CheckConnectivity
    }

    internal delegate void Void_Void();
    internal delegate void Void_String(String param);
    internal delegate void Void_String_String(String param1, String param2);
    internal delegate void Void_ExecutionContext(ExecutionContext param);
    internal delegate void Void_Stream(System.IO.Stream param);
    internal delegate void Void_ListOfListViewItem(System.Collections.Generic.List<System.Windows.Forms.ListViewItem> param);

    internal delegate System.Windows.Forms.DialogResult DialogResult_Void();


    internal delegate Boolean Bool_Void();
    internal delegate Boolean Bool_outString(out String param);

    public enum AppointmentVMButtonText
    {
        AddVM,
        JoinVM,
        Login
    }
}
