namespace HanBox.GdiSharp
{
    /// <summary>
    /// 字体的字符集（取 Windows LOGFONT 的 lfCharSet 值）。
    /// </summary>
    public enum FontCharSet : byte
    {
        Gb2312 = 134,
        ChineseBig5 = 136
    }

    /// <summary>
    /// 一个字体的逻辑描述（LOGFONT）。
    /// </summary>
    public sealed class LogFont
    {
        public FontCharSet CharSet { get; set; }
    }

    /// <summary>
    /// 一个已安装字体的描述。
    /// </summary>
    public sealed class FontDescriptor
    {
    }
}
