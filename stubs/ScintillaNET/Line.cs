// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>文档中的一行；每次取用都是新对象，Next 永不为 null（末行之后 StartPosition 为 -1）。</summary>
    public class Line
    {
        private readonly Scintilla owner;

        internal Line(Scintilla owner, int number)
        {
            this.owner = owner;
            Number = number;
        }

        public int Number { get; }

        public Line Next => new Line(owner, Number + 1);

        /// <summary>行首的字节位置；行号超出文档时为 -1。</summary>
        public int StartPosition => owner.LineStart(Number, false);

        /// <summary>行尾（不含换行符）的字节位置。</summary>
        public int EndPosition => owner.LineStart(Number, true);

        public int VisibleLineNumber => Number;

        public int Height => owner.Font.Height;
    }
}
