// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>文档的行：按行号或字节位置取行，首个可见行与可见行数。</summary>
    public class LineCollection
    {
        private readonly Scintilla owner;

        internal LineCollection(Scintilla owner) => this.owner = owner;

        public Line this[int number] => new Line(owner, number);

        public Line FromPosition(int position) => new Line(owner, owner.LineFromByte(position));

        public int FirstVisibleIndex
        {
            get => owner.FirstVisibleLine;
            set => owner.FirstVisibleLine = value;
        }

        public int VisibleCount => System.Math.Max(1, owner.ClientSize.Height / owner.Font.Height);
    }
}
