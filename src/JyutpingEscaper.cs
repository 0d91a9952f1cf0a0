#region Imports

using System.Text.RegularExpressions;

#endregion Imports

/// <summary>
/// 粤拼：把带声调数字的粤语拼音音节（如 jyut6）标为链接 [前缀音节|音节]。
/// </summary>
internal sealed class JyutpingEscaper : TextEscaper
{
    private static readonly Regex syllable = new Regex("(?<![A-Za-z])[A-Za-z]+[1-6](?![0-9])");

    public override string Escape(string name, string text)
    {
        return PinyinEscaper.LinkSyllables(text, syllable, StringTable.Get(1483912465));
    }

    public override string GetFormatName => StringTable.Get(1483918083);

    public override bool CanEscape => true;
}
