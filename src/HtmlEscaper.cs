#region Imports

using System.Net;
using System.Text;

#endregion Imports

/// <summary>
/// HTML 文字的转义与还原。
/// </summary>
internal static class HtmlEscaper
{
    /// <summary>
    /// 把文字转义为可放进 HTML 的形式（只转义 &amp;、&lt;、&gt; 与引号，其余字符原样）。
    /// </summary>
    public static string Escape(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        var builder = new StringBuilder(text.Length);
        foreach (char c in text)
        {
            switch (c)
            {
                case '&': builder.Append("&amp;"); break;
                case '<': builder.Append("&lt;"); break;
                case '>': builder.Append("&gt;"); break;
                case '"': builder.Append("&quot;"); break;
                case '\'': builder.Append("&#39;"); break;
                default: builder.Append(c); break;
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// 还原 HTML 实体。
    /// </summary>
    public static string Decode(string text) => WebUtility.HtmlDecode(text);
}
