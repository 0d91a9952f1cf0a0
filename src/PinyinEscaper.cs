#region Imports

using System.Text.RegularExpressions;

#endregion Imports

/// <summary>
/// 拼音：把带声调数字的拼音音节（如 zhong1）标为链接 [前缀音节|音节]。
/// </summary>
internal sealed class PinyinEscaper : TextEscaper
{
    private static readonly Regex syllable = new Regex("(?<![A-Za-zü])[A-Za-zü]+[1-5](?![0-9])");

    public override string Escape(string name, string text)
    {
        return LinkSyllables(text, syllable, StringTable.Get(1483912503));
    }

    /// <summary>
    /// 把文字中符合模式的每个音节标为链接。
    /// </summary>
    /// <param name="text">文字。</param>
    /// <param name="pattern">音节的模式。</param>
    /// <param name="prefix">链接前缀。</param>
    /// <returns>标好的文字。</returns>
    internal static string LinkSyllables(string text, Regex pattern, string prefix)
    {
        return pattern.Replace(text, match => prefix + match.Value + StringTable.Get(1483912338) + match.Value + StringTable.Get(1483912347));
    }

    public override string GetFormatName => StringTable.Get(1483918497);

    public override bool CanEscape => true;
}
