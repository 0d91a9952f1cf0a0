// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>折行方式：Char 按字符折行。</summary>
    public enum LineWrappingMode
    {
        Char = 2,
    }
}
