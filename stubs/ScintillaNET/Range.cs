// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>文档中的一段，起止为 UTF-8 字节位置。</summary>
    public class Range
    {
        private readonly Scintilla owner;

        public Range(int start, int end, Scintilla scintilla)
        {
            Start = start;
            End = end;
            owner = scintilla;
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        /// <summary>这一段的文字；设置时替换它，段尾随新文字移动。</summary>
        public string Text
        {
            get => owner.GetTextBytes(Start, End);
            set => End = owner.ReplaceBytes(Start, End, value);
        }

        public void Select() => owner.SelectBytes(Start, End);

        public void SetIndicator(int indicator) => owner.SetMarks(Start, End, indicator);

        public void SetStyle(int style) => owner.SetStyles(Start, End, style);
    }
}
