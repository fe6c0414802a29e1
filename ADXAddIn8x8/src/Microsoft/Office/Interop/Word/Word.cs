/*
 * Declares, under Word's own GUIDs, only the part of Word's object model that is needed to fill a
 * document. A Document hands out Paragraphs, Tables, Styles, Hyperlinks and Range objects, and
 * each Range in turn exposes Font and ListFormat for styling. Text goes in through
 * Range.InsertAfter or InsertFile. Tables come from Tables.Add on a Range and are then reached
 * cell by cell through Table.Cell, and links wrap an existing Range through Hyperlinks.Add. None
 * of these types holds state of its own; every call crosses into the running Word instance through
 * COM.
 */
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
        /// <summary>
        /// Anchor is the Range the link attaches to. The optional arguments are variants passed by
        /// reference, so callers supply object locals and Missing.Value for any they leave out.
        /// Address holds the link target, and TextToDisplay, when given, replaces the anchor's
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Hyperlink Add([MarshalAs(UnmanagedType.IDispatch), In] object Anchor, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Address, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object SubAddress, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object ScreenTip, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object TextToDisplay, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Target);
    }

    /// <summary>
    /// Returned by Hyperlinks.Add; only its Range is declared, so the link text can be styled after
    /// insertion.
    /// </summary>
    [Guid("0002099D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Hyperlink
    {
        /// <summary>
        /// Spans the text the link shows.
        /// </summary>
        [DispId(1006)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1006)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Reached through Table.Borders; the two properties below set a table's grid lines as groups
    /// rather than edge by edge.
    /// </summary>
    [Guid("0002093C-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Item")]
    public interface Borders : IEnumerable
    {
        /// <summary>
        /// Sets every border between cells at once; wdLineStyleNone hides the inner grid.
        /// </summary>
        [DispId(6)]
        Microsoft.Office.Interop.Word.WdLineStyle InsideLineStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [param: In] set; }

        /// <summary>
        /// Sets the four outer edges of the table together.
        /// </summary>
        [DispId(7)]
        Microsoft.Office.Interop.Word.WdLineStyle OutsideLineStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [param: In] set; }
    }

    /// <summary>
    /// foreach works on it because COM interop maps the collection's enumerator onto
    /// IEnumerable.GetEnumerator.
    /// </summary>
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

        /// <summary>
        /// With Range passed as Missing.Value, the new paragraph is appended at the end of the
        /// document, which is why Last then finds it. Given a range, the new paragraph is placed
        /// before that range instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Paragraph Add([Optional, MarshalAs(UnmanagedType.Struct), In] ref object Range);
    }

    /// <summary>
    /// DefaultMember and DispId 0 both mark Range as the default property, so late-bound code that
    /// reads the paragraph's value gets its Range.
    /// </summary>
    [Guid("00020957-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Range")]
    public interface Paragraph
    {
        [DispId(0)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Bullet and indent controls of a Range; each call acts on the paragraphs the range touches.
    /// </summary>
    [Guid("000209C0-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface ListFormat
    {
        /// <summary>
        /// Moves the paragraphs one list level outward, the inverse of ListIndent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(210)]
        void ListOutdent();

        /// <summary>
        /// Moves the paragraphs one list level deeper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(211)]
        void ListIndent();

        /// <summary>
        /// Applies Word's default bullet. On paragraphs that already carry it, the call removes it,
        /// so two calls cancel out. DefaultListBehavior may be left as Missing.Value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(212)]
        void ApplyBulletDefault([Optional, MarshalAs(UnmanagedType.Struct), In] ref object DefaultListBehavior);
    }

    /// <summary>
    /// Only the cell's Range is declared; it is used to put text or formatting into one table cell.
    /// </summary>
    [Guid("0002094E-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Range")]
    public interface Cell
    {
        [DispId(0)]
        Microsoft.Office.Interop.Word.Range Range { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Returned by Table.Columns; only indexed access is declared.
    /// </summary>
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
        /// <summary>
        /// Width is in points, 72 to the inch; for example, 144 makes a column two inches wide.
        /// </summary>
        [DispId(3)]
        float Width { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [param: In] set; }
    }

    /// <summary>
    /// The document behind an inspector's Word editor. Range takes its bounds as variants by
    /// reference, so callers pass object locals (Missing for an open end).
    /// </summary>
    [Guid("0002096B-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Document
    {
        /// <summary>
        /// The collection whose Add creates tables.
        /// </summary>
        [DispId(6)]
        Microsoft.Office.Interop.Word.Tables Tables { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(16)]
        Microsoft.Office.Interop.Word.Paragraphs Paragraphs { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Enumerating it yields every Style the document defines.
        /// </summary>
        [DispId(22)]
        Microsoft.Office.Interop.Word.Styles Styles { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(22)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Content spans the whole main text of the document, final paragraph mark included.
        /// </summary>
        [DispId(41)]
        Microsoft.Office.Interop.Word.Range Content { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(41)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(61)]
        Microsoft.Office.Interop.Word.Hyperlinks Hyperlinks { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(61)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Both bounds are character positions counted from 0. For example, passing 5 for both
        /// gives an empty insertion point after the fifth character, and Missing.Value for both
        /// gives the whole main text.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2000)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Range Range([Optional, MarshalAs(UnmanagedType.Struct), In] ref object Start, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object End);
    }

    /// <summary>
    /// A span of the document. End is a character position; InsertAfter extends the range over
    /// the inserted text.
    /// </summary>
    [Guid("0002095E-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Range
    {
        /// <summary>
        /// After an insert, End gives the position where the next Range call can start. For
        /// example, an empty range at 10 that had "abc" inserted after it reports End 13.
        /// </summary>
        [DispId(4)]
        int End { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] [param: In] set; }

        /// <summary>
        /// Changes made through the returned Font, such as to Bold or Size, restyle the characters
        /// of this range.
        /// </summary>
        [DispId(5)]
        Microsoft.Office.Interop.Word.Font Font { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] [param: MarshalAs(UnmanagedType.Interface), In] set; }

        /// <summary>
        /// List controls for the paragraphs this range covers.
        /// </summary>
        [DispId(68)]
        Microsoft.Office.Interop.Word.ListFormat ListFormat { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(68)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(104)]
        void InsertAfter([MarshalAs(UnmanagedType.BStr), In] string Text);

        /// <summary>
        /// Inserts the contents of FileName in place of the range. The Range argument names a
        /// bookmark within that file, not a Range object, so it and the other options can be passed
        /// as Missing.Value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(123)]
        void InsertFile([MarshalAs(UnmanagedType.BStr), In] string FileName, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Range, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object ConfirmConversions, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Link, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object Attachment);
    }

    /// <summary>
    /// Enumerated with foreach; each element is a Style.
    /// </summary>
    [Guid("0002092D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Styles : IEnumerable
    {
    }

    /// <summary>
    /// An element of Document.Styles; Type tells paragraph styles apart from character, table and
    /// list ones.
    /// </summary>
    [Guid("0002092C-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Style
    {
        [DispId(3)]
        Microsoft.Office.Interop.Word.WdStyleType Type { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] get; }

        /// <summary>
        /// When true, consecutive paragraphs of this style drop the space before and after them
        /// where they meet.
        /// </summary>
        [DispId(20)]
        bool NoSpaceBetweenParagraphsOfSameStyle { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(20)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(20)] [param: In] set; }
    }

    /// <summary>
    /// Values must equal Word's type library constants.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdStyleType")]
    public enum WdStyleType
    {
        wdStyleTypeParagraph = 1,
        wdStyleTypeCharacter = 2,
        wdStyleTypeTable = 3,
        wdStyleTypeList = 4,
        /// <summary>
        /// Paragraph-only styles apply to whole paragraphs, while linked styles (6) can act as
        /// paragraph or character styles.
        /// </summary>
        wdStyleTypeParagraphOnly = 5,
        wdStyleTypeLinked = 6
    }

    /// <summary>
    /// Bold is an int in the type library: 0 off, -1 or 1 on (wdToggle and wdUndefined are other
    /// values).
    /// </summary>
    [Guid("00020952-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Font
    {
        [DispId(130)]
        int Bold { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(130)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(130)] [param: In] set; }

        /// <summary>
        /// Size is in points; half-point steps such as 10.5 are accepted.
        /// </summary>
        [DispId(141)]
        float Size { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(141)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(141)] [param: In] set; }
    }

    /// <summary>
    /// Reached from Document.Tables; Add is its only declared member.
    /// </summary>
    [Guid("0002094D-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Tables : IEnumerable
    {
        /// <summary>
        /// The table replaces the given range; rows and columns are numbered from 1 afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(200)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Table Add([MarshalAs(UnmanagedType.Interface), In] Microsoft.Office.Interop.Word.Range Range, [In] int NumRows, [In] int NumColumns, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object DefaultTableBehavior, [Optional, MarshalAs(UnmanagedType.Struct), In] ref object AutoFitBehavior);
    }

    [Guid("00020951-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Table
    {
        /// <summary>
        /// Gives the columns of the table, used to set each column's width by 1-based index.
        /// </summary>
        [DispId(100)]
        Microsoft.Office.Interop.Word.Columns Columns { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(100)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Borders covers the whole table, so its line styles set all grid lines together.
        /// </summary>
        [DispId(1100)]
        Microsoft.Office.Interop.Word.Borders Borders { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1100)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1100)] [param: MarshalAs(UnmanagedType.Interface), In] set; }

        /// <summary>
        /// Row and Column are 1-based, so Cell(1, 1) is the top-left cell; an index beyond the
        /// table's size makes Word raise an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Microsoft.Office.Interop.Word.Cell Cell([In] int Row, [In] int Column);
    }

    /// <summary>
    /// Values equal Word's constants, because the Borders properties pass them to Word unchanged.
    /// </summary>
    [TypeIdentifier("00020905-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Word.WdLineStyle")]
    public enum WdLineStyle
    {
        /// <summary>
        /// None removes the line rather than drawing an invisible one.
        /// </summary>
        wdLineStyleNone = 0,
        wdLineStyleSingle = 1,
        wdLineStyleDot = 2,
        wdLineStyleDashSmallGap = 3,
        wdLineStyleDashLargeGap = 4,
        wdLineStyleDashDot = 5,
        wdLineStyleDashDotDot = 6,
        wdLineStyleDouble = 7
    }
}
