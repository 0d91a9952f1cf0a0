// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
using System.Drawing;

namespace ScintillaNET
{
    /// <summary>插入符：所在行与字节位置，当前行的显示设置。</summary>
    public class Caret
    {
        private readonly Scintilla owner;

        internal Caret(Scintilla owner) => this.owner = owner;

        public int Position => owner.CurrentPos;

        public int LineNumber => owner.Lines.FromPosition(owner.CurrentPos).Number;

        public Color CurrentLineBackgroundColor { get; set; }

        public bool HighlightCurrentLine { get; set; }

        public int Width { get; set; }
    }
}
