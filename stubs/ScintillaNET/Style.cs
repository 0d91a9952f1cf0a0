// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
using System.Drawing;

namespace ScintillaNET
{
    /// <summary>一个样式：颜色、字体、字号，热点样式的字符可点击。</summary>
    public class Style
    {
        public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public Font Font { get; set; }

        public float Size { get; set; }

        public bool IsHotspot { get; set; }
    }
}
