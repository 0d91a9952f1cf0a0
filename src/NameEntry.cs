#region Imports

using System;
using System.Globalization;
using System.Text;

#endregion Imports

/// <summary>
/// 普通话读音（拼音）：ToString 为带数字声调的拼写（zhong1），Name 为带调号的拼写（zhōng）。
/// </summary>
internal sealed class NameEntry : AliasEntry
{
    public static readonly string[] Initials = "b p m f d t n l g k h j q x zh ch sh r z c s y w -".Split(' ');
    public static readonly string[] Finals = ("a o e ê ai ei ao ou an en ang eng ong er i ia ie iao iu ian in iang ing iong io u ua uo uai ui uan un "
        + "uang ueng ue ü üe üan ün m n ng -").Split(' ');
    public static readonly string[] Tones = { "阴平", "阳平", "上声", "去声", "轻声" };
    private static readonly string[] marks = { "\u0304", "\u0301", "\u030C", "\u0300", string.Empty };

    protected override string[] InitialsList => Initials;

    protected override string[] SyllableList => Finals;

    protected override string[] ToneList => Tones;

    /// <summary>
    /// 解析带或不带数字声调（1 至 5）的拼音；没有声母时声母为空。
    /// </summary>
    public static NameEntry Parse(string text)
    {
        NameEntry entry = new NameEntry();
        text = text.ToLowerInvariant();
        int tone = text.Length > 0 ? text[text.Length - 1] - '1' : -1;
        if (tone >= 0 && tone < Tones.Length)
            text = text.Substring(0, text.Length - 1);
        else
            tone = 15;
        entry.SetTone((byte)tone);
        entry.Initial = string.Empty;
        entry.Final = text;
        foreach (string initial in Initials)
        {
            if (text.Length > initial.Length && text.StartsWith(initial, StringComparison.Ordinal)
                && Array.IndexOf(Finals, text.Substring(initial.Length)) != -1
                && (entry.Initial.Length == 0 || initial.Length > entry.Initial.Length))
            {
                entry.Initial = initial;
                entry.Final = text.Substring(initial.Length);
            }
        }
        return entry;
    }

    /// <summary>
    /// 带调号的拼写：调号标在 a、e 上，ou 标在 o 上，否则标在最后一个元音上。
    /// </summary>
    public string Name()
    {
        string text = GetSpelling();
        if (GetToneIndex() >= marks.Length) return text;
        int at = text.IndexOfAny(new[] { 'a', 'e', 'ê' });
        if (at < 0) at = text.IndexOf("ou", StringComparison.Ordinal);
        if (at < 0) at = text.LastIndexOfAny(new[] { 'i', 'o', 'u', 'ü' });
        if (at < 0) at = 0;
        return text.Insert(at + 1, marks[GetToneIndex()]).Normalize(NormalizationForm.FormC);
    }
}
