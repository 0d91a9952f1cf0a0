// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
// 位置一律是 UTF-8 字节偏移；每个字符有一个样式字节和一组指示器位，随文字的增删移动。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ScintillaNET
{
    /// <summary>编辑控件：文字、样式、指示器、行、选区、撤消/重做、导航与热点点击。</summary>
    public class Scintilla : RichTextBox, ISupportInitialize, INativeScintilla
    {
        private sealed class Snapshot
        {
            public string Text;
            public byte[] Styles;
            public int[] Marks;
        }

        private const int TabWidth = 8;

        private string doc = string.Empty;
        private List<byte> styleBytes = new List<byte>();
        private List<int> marks = new List<int>();
        private int[] offsets;
        private List<int> lineStarts;
        private bool resetting;
        private bool painting;
        private int groupDepth;
        private bool groupPending;
        private readonly Stack<Snapshot> undoStack = new Stack<Snapshot>();
        private readonly Stack<Snapshot> redoStack = new Stack<Snapshot>();
        private readonly List<int> history = new List<int>();
        private int historyIndex = -1;
        private bool navigating;

        public Scintilla()
        {
            Styles = new StyleCollection(this);
            Indicators = new Indicator[32];
            for (int i = 0; i < Indicators.Length; i++)
            {
                Indicators[i] = new Indicator(this, i);
            }
            Margins = new[] { new Margin(), new Margin(), new Margin() };
            Lines = new LineCollection(this);
            Caret = new Caret(this);
            Selection = new Selection(this);
            UndoRedo = new UndoRedo(this);
            DocumentNavigation = new DocumentNavigation(this);
            LineWrapping = new LineWrapping(this);
            HideSelection = false;
        }

        /// <summary>点击热点样式的字符后松开鼠标。</summary>
        public event EventHandler<HotspotClickEventArgs> HotspotReleaseClick;

        /// <summary>纵向滚动（用户滚动时引发；程序设置首个可见行或上色时不引发）。</summary>
        public event ScrollEventHandler Scroll;

        public StyleCollection Styles { get; }

        public Indicator[] Indicators { get; }

        public Margin[] Margins { get; }

        public new LineCollection Lines { get; }

        public Caret Caret { get; }

        public Selection Selection { get; }

        public UndoRedo UndoRedo { get; }

        public DocumentNavigation DocumentNavigation { get; }

        public LineWrapping LineWrapping { get; }

        /// <summary>全文；设置时清除所有样式与指示器。</summary>
        public override string Text
        {
            get => doc;
            set
            {
                resetting = true;
                base.Text = (value ?? string.Empty).Replace("\r\n", "\n");
                resetting = false;
            }
        }

        /// <summary>全文的字节长度。</summary>
        public new int TextLength => ToByte(doc.Length);

        /// <summary>插入符的字节位置（选区的末端）。</summary>
        public int CurrentPos => ToByte(SelectionStart + SelectionLength);

        /// <summary>在文末添加文字，返回它所占的一段。</summary>
        public new Range AppendText(string text)
        {
            int start = TextLength;
            base.AppendText(text.Replace("\r\n", "\n"));
            return new Range(start, TextLength, this);
        }

        public Range GetRange() => new Range(0, TextLength, this);

        public Range GetRange(int start, int end) => new Range(start, end, this);

        /// <summary>position 所在行中它之前的列数（制表符展开到下一个制表位）。</summary>
        public int GetColumn(int position)
        {
            int line = LineFromByte(position);
            int column = 0;
            for (int c = LineStartsList[line]; c < doc.Length && Offsets[c] < position && doc[c] != '\n'; c++)
            {
                if (!char.IsLowSurrogate(doc[c]))
                {
                    column = doc[c] == '\t' ? (column / TabWidth + 1) * TabWidth : column + 1;
                }
            }
            return column;
        }

        /// <summary>第 line 行第 column 列的字节位置；超出行尾时为行尾。</summary>
        public int FindColumn(int line, int column)
        {
            if (line < 0 || line >= LineStartsList.Count)
            {
                return TextLength;
            }
            int c = LineStartsList[line];
            for (int col = 0; c < doc.Length && doc[c] != '\n' && col < column; c++)
            {
                if (!char.IsLowSurrogate(doc[c]))
                {
                    col = doc[c] == '\t' ? (col / TabWidth + 1) * TabWidth : col + 1;
                }
            }
            if (c < doc.Length && char.IsLowSurrogate(doc[c]))
            {
                c++;
            }
            return ToByte(c);
        }

        public int PointXFromPosition(int position) => GetPositionFromCharIndex(ToChar(position)).X;

        public int PointYFromPosition(int position) => GetPositionFromCharIndex(ToChar(position)).Y;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        int INativeScintilla.IndicatorStart(int indicator, int position)
        {
            int c = CharFloor(Math.Max(position, 0));
            bool has = HasMark(c, indicator);
            while (c > 0 && HasMark(c - 1, indicator) == has)
            {
                c--;
            }
            return ToByte(c);
        }

        int INativeScintilla.IndicatorEnd(int indicator, int position)
        {
            int c = CharFloor(Math.Max(position, 0));
            bool has = HasMark(c, indicator);
            while (c < doc.Length && HasMark(c, indicator) == has)
            {
                c++;
            }
            return ToByte(c);
        }

        #region 位置换算

        private int[] Offsets
        {
            get
            {
                if (offsets == null)
                {
                    offsets = new int[doc.Length + 1];
                    int bytes = 0;
                    for (int c = 0; c < doc.Length; c++)
                    {
                        char ch = doc[c];
                        if (char.IsLowSurrogate(ch) && c > 0 && char.IsHighSurrogate(doc[c - 1]))
                        {
                            offsets[c] = offsets[c - 1];
                            continue;
                        }
                        offsets[c] = bytes;
                        bytes += ch < 0x80 ? 1 : ch < 0x800 ? 2 : char.IsHighSurrogate(ch) && c + 1 < doc.Length && char.IsLowSurrogate(doc[c + 1]) ? 4 : 3;
                    }
                    offsets[doc.Length] = bytes;
                }
                return offsets;
            }
        }

        private List<int> LineStartsList
        {
            get
            {
                if (lineStarts == null)
                {
                    lineStarts = new List<int> { 0 };
                    for (int c = 0; c < doc.Length; c++)
                    {
                        if (doc[c] == '\n')
                        {
                            lineStarts.Add(c + 1);
                        }
                    }
                }
                return lineStarts;
            }
        }

        internal int ToByte(int charIndex) => Offsets[Math.Max(0, Math.Min(charIndex, doc.Length))];

        /// <summary>字节位置对应的字符下标；落在字符中间时取下一个字符。</summary>
        internal int ToChar(int position)
        {
            int[] table = Offsets;
            int low = 0;
            int high = doc.Length;
            while (low < high)
            {
                int mid = (low + high) / 2;
                if (table[mid] < position)
                {
                    low = mid + 1;
                }
                else
                {
                    high = mid;
                }
            }
            return low;
        }

        /// <summary>含有这个字节的字符的下标。</summary>
        private int CharFloor(int position)
        {
            int c = ToChar(position);
            if (c >= doc.Length || Offsets[c] > position)
            {
                c--;
            }
            if (c > 0 && char.IsLowSurrogate(doc[c]))
            {
                c--;
            }
            return Math.Max(c, 0);
        }

        private int LineFromChar(int charIndex)
        {
            int index = LineStartsList.BinarySearch(charIndex);
            return index >= 0 ? index : ~index - 1;
        }

        internal int LineFromByte(int position) => LineFromChar(ToChar(position));

        /// <summary>第 number 行的行首（或行尾，不含换行符）的字节位置；没有这一行时为 -1。</summary>
        internal int LineStart(int number, bool end)
        {
            List<int> starts = LineStartsList;
            if (number < 0 || number >= starts.Count)
            {
                return -1;
            }
            if (!end)
            {
                return ToByte(starts[number]);
            }
            return ToByte(number + 1 < starts.Count ? starts[number + 1] - 1 : doc.Length);
        }

        /// <summary>首个可见行；设置时插入符移到该行行首（Mono 的 RichTextBox 一选中就滚到插入符，没有别的滚动办法）。</summary>
        internal int FirstVisibleLine
        {
            get => LineFromChar(GetCharIndexFromPosition(new Point(1, 1)));
            set
            {
                if (value == FirstVisibleLine || value < 0 || value >= LineStartsList.Count)
                {
                    return;
                }
                painting = true;
                base.Select(doc.Length, 0);
                ScrollToCaret();
                base.Select(LineStartsList[value], 0);
                ScrollToCaret();
                painting = false;
            }
        }

        #endregion 位置换算

        #region 文字、样式与指示器

        internal string GetTextBytes(int start, int end)
        {
            int c0 = ToChar(Math.Min(start, end));
            int c1 = ToChar(Math.Max(start, end));
            return doc.Substring(c0, c1 - c0);
        }

        internal void SelectBytes(int start, int end)
        {
            int c0 = ToChar(Math.Min(start, end));
            base.Select(c0, ToChar(Math.Max(start, end)) - c0);
        }

        /// <summary>替换一段文字，返回新文字之后的字节位置。</summary>
        internal int ReplaceBytes(int start, int end, string text)
        {
            int c0 = ToChar(Math.Min(start, end));
            int c1 = ToChar(Math.Max(start, end));
            base.Select(c0, c1 - c0);
            text = (text ?? string.Empty).Replace("\r\n", "\n");
            SelectedText = text;
            return ToByte(c0 + text.Length);
        }

        internal byte StyleAt(int position) => doc.Length == 0 || position < 0 || position >= TextLength ? (byte)0 : styleBytes[CharFloor(position)];

        internal void SetStyles(int start, int end, int style)
        {
            int c0 = ToChar(start);
            int c1 = ToChar(end);
            for (int c = c0; c < c1; c++)
            {
                styleBytes[c] = (byte)style;
            }
            PaintRange(c0, c1);
        }

        internal void SetMarks(int start, int end, int indicator)
        {
            int c0 = ToChar(start);
            int c1 = ToChar(end);
            for (int c = c0; c < c1; c++)
            {
                marks[c] |= 1 << indicator;
            }
            PaintRange(c0, c1);
        }

        private bool HasMark(int charIndex, int indicator) => charIndex >= 0 && charIndex < doc.Length && (marks[charIndex] & (1 << indicator)) != 0;

        /// <summary>[start, end) 中第一段带指示器的字节区间，没有则为 null。</summary>
        internal int[] FindIndicatorRun(int indicator, int start, int end)
        {
            int c = ToChar(Math.Max(start, 0));
            int last = ToChar(end);
            while (c < last && !HasMark(c, indicator))
            {
                c++;
            }
            if (c >= last)
            {
                return null;
            }
            int e = c;
            while (e < last && HasMark(e, indicator))
            {
                e++;
            }
            return new[] { ToByte(c), ToByte(e) };
        }

        /// <summary>按样式与指示器给 [c0, c1) 的字符上色。</summary>
        private void PaintRange(int c0, int c1)
        {
            if (Styles == null || c0 >= c1)
            {
                return;
            }
            painting = true;
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            for (int i = c0; i < c1;)
            {
                int j = i + 1;
                while (j < c1 && styleBytes[j] == styleBytes[i] && marks[j] == marks[i])
                {
                    j++;
                }
                Style style = Styles[styleBytes[i]];
                Font font = style.Font ?? Font;
                base.Select(i, j - i);
                SelectionColor = style.ForeColor.IsEmpty ? ForeColor : style.ForeColor;
                SelectionFont = style.IsHotspot ? new Font(font, font.Style | FontStyle.Underline) : font;
                SelectionBackColor = MarkColor(marks[i]);
                i = j;
            }
            base.Select(selectionStart, selectionLength);
            painting = false;
        }

        /// <summary>指示器的底色：它的颜色与背景色的浅色混合。</summary>
        private Color MarkColor(int mask)
        {
            for (int i = 0; i < Indicators.Length; i++)
            {
                if ((mask & (1 << i)) != 0)
                {
                    Color color = Indicators[i].Color;
                    return Color.FromArgb((color.R + 3 * BackColor.R) / 4, (color.G + 3 * BackColor.G) / 4, (color.B + 3 * BackColor.B) / 4);
                }
            }
            return BackColor;
        }

        /// <summary>文字改变后，按前后相同的部分移动样式与指示器，并记下撤消的一步。</summary>
        protected override void OnTextChanged(EventArgs e)
        {
            string now = base.Text;
            if (Styles != null && now != doc)
            {
                int prefix = 0;
                int suffix = 0;
                int shorter = Math.Min(now.Length, doc.Length);
                if (!resetting)
                {
                    while (prefix < shorter && now[prefix] == doc[prefix])
                    {
                        prefix++;
                    }
                    while (suffix < shorter - prefix && now[now.Length - 1 - suffix] == doc[doc.Length - 1 - suffix])
                    {
                        suffix++;
                    }
                }
                if (groupDepth == 0 || groupPending)
                {
                    undoStack.Push(TakeSnapshot());
                    redoStack.Clear();
                    groupPending = false;
                }
                int removed = doc.Length - prefix - suffix;
                int inserted = now.Length - prefix - suffix;
                styleBytes.RemoveRange(prefix, removed);
                styleBytes.InsertRange(prefix, new byte[inserted]);
                marks.RemoveRange(prefix, removed);
                marks.InsertRange(prefix, new int[inserted]);
                doc = now;
                offsets = null;
                lineStarts = null;
                // Mono 的 RichTextBox 在文末添字时会弄乱前一个字与新字的格式：从前一个字起重新上色到文末。
                PaintRange(Math.Max(prefix - 1, 0), doc.Length);
            }
            base.OnTextChanged(e);
        }

        /// <summary>字体；换字体后重新上色（RichTextBox 换字体时清掉了各段的格式）。</summary>
        public override Font Font
        {
            get => base.Font;
            set
            {
                if (value != null && value.Equals(base.Font))
                {
                    return;
                }
                base.Font = value;
                PaintRange(0, doc.Length);
            }
        }

        #endregion 文字、样式与指示器

        #region 撤消、导航、热点与滚动

        private Snapshot TakeSnapshot() => new Snapshot { Text = doc, Styles = styleBytes.ToArray(), Marks = marks.ToArray() };

        internal void BeginGroup()
        {
            if (groupDepth++ == 0)
            {
                groupPending = true;
            }
        }

        internal void EndGroup()
        {
            if (groupDepth > 0 && --groupDepth == 0)
            {
                groupPending = false;
            }
        }

        /// <summary>撤消（undo 为真）或重做一步，连同样式与指示器。</summary>
        internal void Restore(bool undo)
        {
            Stack<Snapshot> from = undo ? undoStack : redoStack;
            if (from.Count == 0)
            {
                return;
            }
            Snapshot current = TakeSnapshot();
            Snapshot target = from.Pop();
            groupDepth++;
            Text = target.Text;
            groupDepth--;
            (undo ? redoStack : undoStack).Push(current);
            styleBytes = new List<byte>(target.Styles);
            marks = new List<int>(target.Marks);
            PaintRange(0, doc.Length);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.Z) || keyData == (Keys.Control | Keys.Y))
            {
                Restore(keyData == (Keys.Control | Keys.Z));
                return true;
            }
            // 复制、剪切与粘贴走剪贴板的纯文本（Mono 的 RichTextBox 自己做时弄乱汉字）；替换选区如同其它改动，是一步撤消。
            if (keyData == (Keys.Control | Keys.C) || keyData == (Keys.Control | Keys.X))
            {
                if (SelectionLength > 0)
                {
                    Clipboard.SetText(Selection.Text);
                }
                if (keyData == (Keys.Control | Keys.X))
                {
                    Selection.Text = string.Empty;
                }
                return true;
            }
            if (keyData == (Keys.Control | Keys.V))
            {
                if (Clipboard.ContainsText())
                {
                    Selection.Text = Clipboard.GetText();
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            if (!painting && !navigating && Styles != null)
            {
                int position = CurrentPos;
                if (historyIndex < 0 || LineFromByte(history[historyIndex]) != LineFromByte(position))
                {
                    history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
                    history.Add(position);
                    historyIndex = history.Count - 1;
                }
            }
            base.OnSelectionChanged(e);
        }

        internal void Navigate(int step)
        {
            int index = historyIndex + step;
            if (index < 0 || index >= history.Count)
            {
                return;
            }
            historyIndex = index;
            navigating = true;
            SelectBytes(history[index], history[index]);
            ScrollToCaret();
            navigating = false;
        }

        /// <summary>在热点样式的字符上松开左键：插入符放到它前面，并报告它的字节位置。</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left || SelectionLength != 0 || doc.Length == 0)
            {
                return;
            }
            int c = GetCharIndexFromPosition(e.Location);
            if (c > 0 && (c >= doc.Length || GetPositionFromCharIndex(c).X > e.X))
            {
                c--;
            }
            if (c > 0 && char.IsLowSurrogate(doc[c]))
            {
                c--;
            }
            // 只在指针落在这个字上时才算点击（GetCharIndexFromPosition 对文字之外的点也给出最近的字）。
            Point at = GetPositionFromCharIndex(c);
            Point next = GetPositionFromCharIndex(c + (char.IsHighSurrogate(doc[c]) ? 2 : 1));
            if (c < doc.Length && doc[c] != '\n' && Styles[styleBytes[c]].IsHotspot && e.Y >= at.Y && e.Y < at.Y + Font.Height && (next.Y != at.Y || e.X < next.X))
            {
                base.Select(c, 0);
                HotspotReleaseClick?.Invoke(this, new HotspotClickEventArgs(ToByte(c)));
            }
        }

        protected override void OnVScroll(EventArgs e)
        {
            base.OnVScroll(e);
            if (!painting)
            {
                Scroll?.Invoke(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, FirstVisibleLine));
            }
        }

        #endregion 撤消、导航、热点与滚动
    }
}
