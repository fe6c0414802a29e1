using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Core
{
    /// <summary>
    /// Partial redeclaration of an Office COM interface; TypeIdentifier lets it be matched by GUID
    /// with the full interop type, so the Guid and DispIds must not change.
    /// </summary>
    [Guid("000C0353-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface LanguageSettings : _IMsoDispObj
    {
        [IndexerName("LanguageID")]
        [DispId(1)]
        int this[[In] MsoAppLanguageID Id]
        { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] get; }
    }

    /// <summary>
    /// Base of Office's dispatch objects; no member of it is called here.
    /// </summary>
    [Guid("000C0300-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface _IMsoDispObj
    {
    }

    /// <summary>
    /// Only GetPressedMso is declared; it tells whether a ribbon toggle, such as the plain-text
    /// format button of an inspector, is pressed.
    /// </summary>
    [Guid("000C0302-0000-0000-C000-000000000046")]
    [ComImport]
    [TypeIdentifier]
    public interface CommandBars : _IMsoDispObj
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809376)]
        bool GetPressedMso([MarshalAs(UnmanagedType.BStr), In] string idMso);
    }

    /// <summary>
    /// Enum values must equal the Office type library constants because they are passed straight to
    /// COM.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core.MsoAppLanguageID")]
    public enum MsoAppLanguageID
    {
        msoLanguageIDInstall = 1,
        msoLanguageIDUI = 2,
        msoLanguageIDHelp = 3,
        msoLanguageIDExeMode = 4,
        msoLanguageIDUIPrevious = 5
    }
}
