#region Imports

using System.Net;

#endregion Imports

/// <summary>
/// HTML 文字的转义与还原。
/// </summary>
internal static class HtmlEscaper
{
    /// <summary>
    /// 把文字转义为可放进 HTML 的形式。
    /// </summary>
    public static string Escape(string text) => WebUtility.HtmlEncode(text);

    /// <summary>
    /// 还原 HTML 实体。
    /// </summary>
    public static string Decode(string text) => WebUtility.HtmlDecode(text);
}
