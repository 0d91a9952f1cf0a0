// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>页边（行号栏）的宽度；替身只记下它，不画行号。</summary>
    public class Margin
    {
        public int Width { get; set; }
    }
}
