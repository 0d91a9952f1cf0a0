// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>折行后续行的缩进方式。</summary>
    public enum LineWrappingIndentMode
    {
        Fixed = 0,
    }
}
