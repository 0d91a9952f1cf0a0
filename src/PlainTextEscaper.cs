/// <summary>
/// 默认格式：原样显示为纯文本。
/// </summary>
internal sealed class PlainTextEscaper : TextEscaper
{
    public override string Escape(string name, string text)
    {
        return text;
    }

    public override string GetFormatName => StringTable.Get(1483907221);

    public override bool CanEscape => false;
}
