// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>样式表（0–255），每个位置的样式字节由 GetStyleAt 取得。</summary>
    public class StyleCollection
    {
        private readonly Style[] styles = new Style[256];
        private readonly Scintilla owner;

        internal StyleCollection(Scintilla owner)
        {
            this.owner = owner;
            for (int i = 0; i < styles.Length; i++)
            {
                styles[i] = new Style();
            }
        }

        public Style this[int index] => styles[index & 255];

        public Style Default => styles[32];

        public Style LineNumber => styles[33];

        public Style BraceLight => styles[34];

        public Style BraceBad => styles[35];

        public Style ControlChar => styles[36];

        public Style IndentGuide => styles[37];

        public Style LastPredefined => styles[39];

        public Style Max => styles[127];

        /// <summary>字节位置 position 处字符的样式。</summary>
        public byte GetStyleAt(int position) => owner.StyleAt(position);
    }
}
