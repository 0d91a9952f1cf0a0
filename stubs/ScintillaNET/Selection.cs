// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>选区，以 UTF-8 字节位置表示。</summary>
    public class Selection
    {
        private readonly Scintilla owner;

        internal Selection(Scintilla owner) => this.owner = owner;

        public int Start
        {
            get => owner.ToByte(owner.SelectionStart);
            set => owner.SelectBytes(value, value + Length);
        }

        public int End => owner.ToByte(owner.SelectionStart + owner.SelectionLength);

        public int Length
        {
            get => End - Start;
            set => owner.SelectBytes(Start, Start + value);
        }

        /// <summary>选中的文字；设置时替换选区。</summary>
        public string Text
        {
            get => owner.SelectedText;
            set => Range.Text = value;
        }

        public Range Range => new Range(Start, End, owner);
    }
}
