// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>折行设置：Char 模式时控件折行显示。</summary>
    public class LineWrapping
    {
        private readonly Scintilla owner;
        private LineWrappingMode mode;

        internal LineWrapping(Scintilla owner) => this.owner = owner;

        public LineWrappingIndentMode IndentMode { get; set; }

        public int IndentSize { get; set; }

        public LineWrappingMode Mode
        {
            get => mode;
            set
            {
                mode = value;
                owner.WordWrap = value == LineWrappingMode.Char;
            }
        }
    }
}
