#region Imports

using System.Text.RegularExpressions;

#endregion Imports

/// <summary>
/// 多行文本：转义为 HTML，每个换行成为 &lt;br/&gt;。
/// </summary>
internal sealed class MultilineEscaper : TextEscaper
{
    private static readonly Regex lineBreak = new Regex("\r\n|\r|\n");

    public override string Escape(string name, string text)
    {
        return lineBreak.Replace(HtmlEscaper.Escape(text), "<br/>");
    }

    public override string GetFormatName => StringTable.Get(1483913207);

    public override bool CanEscape => true;
}
