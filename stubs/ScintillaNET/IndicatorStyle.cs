// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>指示器的画法：替身把有指示器的字符画上浅色底。</summary>
    public enum IndicatorStyle
    {
        RoundBox = 7,
    }
}
