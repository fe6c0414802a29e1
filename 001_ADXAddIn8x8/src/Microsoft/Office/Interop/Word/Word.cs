using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Local COM declarations of the Word types used when building the formatted body; GUIDs and
    /// DispIds must match Word's type library exactly or the calls fail at run time.
    /// </summary>
    [Guid("0002099C-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Item")]
    public interface Hyperlinks : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Hyperlink Add([MarshalAs(UnmanagedType.IDispatch), In] object Anchor, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Address, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object SubAddress, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object ScreenTip, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object TextToDisplay, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Target);
    }

    [Guid("0002099D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Hyperlink
    {
        [DispId(1006)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1006)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("0002093C-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Item")]
    public interface Borders : IEnumerable
    {
        [DispId(6)]
        Microsoft.Office.Interop.Word.WdLineStyle InsideLineStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [param: In] set; }

        [DispId(7)]
        Microsoft.Office.Interop.Word.WdLineStyle OutsideLineStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [param: In] set; }
    }

    [Guid("00020958-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Item")]
    public interface Paragraphs : IEnumerable
    {
        /// <summary>
        /// Last returns the document's final paragraph, which the body builder appends text to
        /// after each Add.
        /// </summary>
        [DispId(4)]
        Microsoft.Office.Interop.Word.Paragraph Last { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Paragraph Add([Optional, MarshalAs(UnmanagedType.Struct), In] ref object Range);
    }

    [Guid("00020957-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Range")]
    public interface Paragraph
    {
        [DispId(0)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("000209C0-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface ListFormat
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(210)]
        void ListOutdent();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(211)]
        void ListIndent();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(212)]
        void ApplyBulletDefault([Optional, MarshalAs(UnmanagedType.Struct), In] ref object DefaultListBehavior);
    }

    [Guid("0002094E-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Range")]
    public interface Cell
    {
        [DispId(0)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("0002094B-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Columns : IEnumerable
    {
        /// <summary>
        /// Indexer is 1-based, as Word collections are.
        /// </summary>
        [DispId(0)]
        Microsoft.Office.Interop.Word.Column this[[In] int Index] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [Guid("0002094F-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Column
    {
        [DispId(3)]
        float Width { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In] set; }
    }
}
