// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>底层消息接口中被调用的两条：指示器区段的起点与终点。</summary>
    public interface INativeScintilla
    {
        /// <summary>含 position 的同值区段（有或没有该指示器）的起点。</summary>
        int IndicatorStart(int indicator, int position);

        /// <summary>含 position 的同值区段的终点。</summary>
        int IndicatorEnd(int indicator, int position);
    }
}
