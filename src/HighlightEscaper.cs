/// <summary>
/// 突出显示：转义为 HTML，并标出其中出现的查询文字。
/// </summary>
internal sealed class HighlightEscaper : TextEscaper
{
    public override string Escape(string name, string text)
    {
        string html = HtmlEscaper.Escape(text);
        if (string.IsNullOrEmpty(name))
        {
            return html;
        }
        string search = HtmlEscaper.Escape(name);
        return html.Replace(search, StringTable.Get(1483912179) + search + StringTable.Get(1483912149));
    }

    public override string GetFormatName => StringTable.Get(1483896776);

    public override bool CanEscape => true;
}
