// Stand-in for Word as Outlook's body editor (Inspector.WordEditor, through OfficeProxy): a document of plain
// paragraphs over the appointment's body. Hyperlinks are kept as their text, a table as tab-separated lines; formatting calls
// (fonts, borders, column widths, list indents) are accepted and not rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace OutlookHost
{
    public class WordDocument
    {
        internal readonly List<WordParagraph> Items = new List<WordParagraph>();
        // Word's style types: 1 paragraph, 2 character.
        private readonly List<WordStyle> _styles = new List<WordStyle> { new WordStyle(1), new WordStyle(2) };

        public WordDocument()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// The paragraphs as lines; a table's rows are lines of tab-separated cells.
        /// </summary>
        public string Text
        {
            get { return string.Join("\r\n", Items.Select(p => p.Render())); }
            set
            {
                Items.Clear();
                foreach (string line in Regex.Split(value ?? string.Empty, "\r\n|\n|\r"))
                {
                    Items.Add(new WordParagraph(this, line));
                }
            }
        }

        public WordDocument Tables => this;
        public WordDocument Paragraphs => this;
        public WordDocument Styles => this;
        public WordDocument Hyperlinks => this;
        /// <summary>
        /// Content is only the last paragraph here, unlike Word, where it spans the whole main
        /// text.
        /// </summary>
        public WordRange Content => new WordRange(this, Items.Last(), null);

        /// <summary>
        /// Positions count each paragraph's text and its paragraph mark, as Word does.
        /// </summary>
        public WordRange Range(object Start, object End)
        {
            // Only an int Start is used and End is ignored, so the range is one point inside one
            // paragraph, unlike Word, which returns the span from Start to End.
            int start = Start is int ? (int)Start : 0;
            foreach (WordParagraph paragraph in Items)
            {
                int length = paragraph.Render().Length;
                if (start <= length)
                {
                    return new WordRange(this, paragraph, null) { Offset = start };
                }
                start -= length + 1;
            }
            return new WordRange(this, Items.Last(), null);
        }

        internal int EndOf(WordParagraph paragraph)
        {
            int end = 0;
            foreach (WordParagraph item in Items)
            {
                end += item.Render().Length + 1;
                if (item == paragraph)
                {
                    break;
                }
            }
            return end;
        }

        /// <summary>
        /// Inserts text at an offset of a paragraph; each further line becomes a paragraph of its own.
        /// </summary>
        internal void Insert(WordParagraph paragraph, int offset, string text)
        {
            string[] lines = Regex.Split(text, "\r\n|\n|\r");
            string tail = paragraph.Text.ToString().Substring(offset);
            paragraph.Text.Length = offset;
            paragraph.Text.Append(lines[0]);
            int index = Items.IndexOf(paragraph);
            for (int i = 1; i < lines.Length; i++)
            {
                paragraph = new WordParagraph(this, lines[i]);
                Items.Insert(++index, paragraph);
            }
            paragraph.Text.Append(tail);
        }

        // Paragraphs
        public WordParagraph Last => Items.Last();

        public WordParagraph Add(object Range)
        {
            // The Range argument is ignored and the paragraph always goes at the end, unlike Word,
            // which adds it before the given range.
            var paragraph = new WordParagraph(this, string.Empty);
            Items.Add(paragraph);
            return paragraph;
        }

        // Hyperlinks: the link is shown as its text.
        public WordHyperlink Add(object Anchor, object Address, object SubAddress, object ScreenTip, object TextToDisplay, object Target)
        {
            var range = (WordRange)Anchor;
            // The anchor's text is replaced by the display text or address and no link remains,
            // unlike Word, which inserts a working hyperlink.
            range.Target.Length = 0;
            range.Target.Append((TextToDisplay ?? Address) as string);
            return new WordHyperlink(range);
        }

        // Tables: the table takes the anchor's paragraph.
        public WordTable Add(WordRange Range, int NumRows, int NumColumns, object DefaultTableBehavior, object AutoFitBehavior)
        {
            var paragraph = Range.Paragraph;
            paragraph.Table = new WordTable(this, NumRows, NumColumns);
            return paragraph.Table;
        }

        // Styles: enumerated as Word's Style.
        public IEnumerator GetEnumerator()
        {
            return _styles.Select(style => OfficeProxy.Create(style, "Microsoft.Office.Interop.Word.Style")).GetEnumerator();
        }
    }

    public class WordParagraph
    {
        private readonly WordDocument _document;
        internal readonly StringBuilder Text;
        internal WordTable Table;

        public WordParagraph(WordDocument document, string text)
        {
            _document = document;
            Text = new StringBuilder(text);
        }

        public WordRange Range => new WordRange(_document, this, null);

        internal string Render()
        {
            return Table == null ? Text.ToString() : Table.Render();
        }
    }

    /// <summary>
    /// A paragraph or a table cell; InsertAfter appends at its end, InsertFile inserts at Offset.
    /// </summary>
    public class WordRange
    {
        private readonly WordDocument _document;
        internal readonly WordParagraph Paragraph;
        private readonly StringBuilder _cell;
        internal int? Offset;

        public WordRange(WordDocument document, WordParagraph paragraph, StringBuilder cell)
        {
            _document = document;
            Paragraph = paragraph;
            _cell = cell;
        }

        internal StringBuilder Target => _cell ?? Paragraph.Text;

        public int End
        {
            get { return _document.EndOf(Paragraph); }
            // Setting End is ignored here, unlike Word, where it moves the range's end.
            set { }
        }

        public WordFont Font { get; set; } = new WordFont();

        public WordListFormat ListFormat => new WordListFormat();

        public void InsertAfter(string Text)
        {
            Target.Append(Text);
        }

        /// <summary>
        /// Inserts the file's text with its tags left out; block elements are paragraphs of their own.
        /// </summary>
        public void InsertFile(string FileName, object Range, object ConfirmConversions, object Link, object Attachment)
        {
            // Range, ConfirmConversions, Link and Attachment are ignored and formatting is
            // dropped, unlike Word, which converts the file and keeps its formatting.
            string html = File.ReadAllText(FileName);
            html = Regex.Replace(html, @"<head>.*?</head>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<br\s*/?>|</?(p|div|tr|li|h\d)(\s[^>]*)?>", "\n", RegexOptions.IgnoreCase);
            string text = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)), "\n+", "\n").Trim('\n');
            int offset = Math.Min(Offset ?? Paragraph.Text.Length, Paragraph.Text.Length);
            _document.Insert(Paragraph, offset, offset > 0 ? "\n" + text : text);
        }
    }

    public class WordTable
    {
        private readonly WordDocument _document;
        private readonly StringBuilder[,] _cells;

        public WordTable(WordDocument document, int rows, int columns)
        {
            _document = document;
            _cells = new StringBuilder[rows, columns];
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    _cells[r, c] = new StringBuilder();
                }
            }
        }

        public WordTable Columns => this;
        public WordTable Borders { get { return this; } set { } }
        public int InsideLineStyle { get; set; }
        public int OutsideLineStyle { get; set; }

        // Columns[Index]
        public WordColumn get_Item(int Index)
        {
            // Each call gives a fresh column, so a width set on it is lost, unlike Word, where it
            // changes the table's column.
            return new WordColumn();
        }

        /// <summary>
        /// Rows and columns count from 1, as in Word.
        /// </summary>
        public WordCell Cell(int Row, int Column)
        {
            return new WordCell(new WordRange(_document, null, _cells[Row - 1, Column - 1]));
        }

        internal string Render()
        {
            var rows = new List<string>();
            for (int r = 0; r < _cells.GetLength(0); r++)
            {
                rows.Add(string.Join("\t", Enumerable.Range(0, _cells.GetLength(1)).Select(c => _cells[r, c].ToString())));
            }
            return string.Join("\r\n", rows);
        }

    }

    public class WordCell
    {
        public WordCell(WordRange range)
        {
            Range = range;
        }

        public WordRange Range { get; private set; }
    }

    public class WordHyperlink
    {
        public WordHyperlink(WordRange range)
        {
            Range = range;
        }

        public WordRange Range { get; private set; }
    }

    public class WordColumn
    {
        public float Width { get; set; }
    }

    public class WordFont
    {
        public int Bold { get; set; }
        public float Size { get; set; }
    }

    public class WordListFormat
    {
        public void ListOutdent()
        {
        }

        public void ListIndent()
        {
        }

        public void ApplyBulletDefault(object DefaultListBehavior)
        {
        }
    }

    public class WordStyle
    {
        public WordStyle(int type)
        {
            Type = type;
        }

        public int Type { get; private set; }
        public bool NoSpaceBetweenParagraphsOfSameStyle { get; set; }
    }
}
