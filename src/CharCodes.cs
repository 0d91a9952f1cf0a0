#region Imports

using System.Collections.Generic;
using System.Text;

#endregion Imports

/// <summary>
/// 文字与 Unicode 码点之间的转换。
/// </summary>
[Marked]
internal static class CharCodes
{
    /// <summary>
    /// 空的码点数组。
    /// </summary>
    public static readonly int[] EmptyCodes = new int[0];

    /// <summary>
    /// 把文字拆成码点（代理对合为一个码点）。
    /// </summary>
    /// <param name="text">文字，可为 null。</param>
    /// <returns>码点数组。</returns>
    public static int[] ToCodePoints(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return EmptyCodes;
        }
        var codes = new List<int>(text.Length);
        for (int index = 0; index < text.Length; index++)
        {
            char c = text[index];
            if (char.IsHighSurrogate(c) && index + 1 < text.Length && char.IsLowSurrogate(text[index + 1]))
            {
                codes.Add(char.ConvertToUtf32(c, text[++index]));
            }
            else
            {
                codes.Add(c);
            }
        }
        return codes.ToArray();
    }

    public static int[] FromText(string text) => ToCodePoints(text);

    public static int[] ToListOfCodePoints(string text) => ToCodePoints(text);

    /// <summary>
    /// 判断是否为有效的字符码点（非零、不超出 Unicode、不是代理码位）。
    /// </summary>
    public static bool IsValidCode(int code)
    {
        return code > 0 && code <= 0x10FFFF && (code < 0xD800 || code > 0xDFFF);
    }

    /// <summary>
    /// 取得文字的第一个码点；文字为空时返回 0。
    /// </summary>
    public static int ToCodePoint(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return 0;
        }
        if (char.IsHighSurrogate(text[0]) && text.Length > 1 && char.IsLowSurrogate(text[1]))
        {
            return char.ConvertToUtf32(text[0], text[1]);
        }
        return text[0];
    }

    public static int FirstCodePoint(string text) => ToCodePoint(text);

    public static int StandardPointDecode(string text) => ToCodePoint(text);

    /// <summary>
    /// 把一个码点转成文字（单独的代理码位照原样成为一个字符）。
    /// </summary>
    public static string ToText(int code)
    {
        return code >= 0xD800 && code <= 0xDFFF ? ((char)code).ToString() : char.ConvertFromUtf32(code);
    }

    /// <summary>
    /// 把码点数组合成文字。
    /// </summary>
    public static string FromCodePoints(int[] codes)
    {
        var builder = new StringBuilder(codes.Length);
        foreach (int code in codes)
        {
            builder.Append(ToText(code));
        }
        return builder.ToString();
    }

    /// <summary>
    /// 判断文字是否正好是一个码点。
    /// </summary>
    public static bool IsSingleCodePoint(string text)
    {
        return text != null && (text.Length == 1 || text.Length == 2 && char.IsSurrogatePair(text, 0));
    }

    /// <summary>
    /// 取得查询的字：文字正好是一个码点时返回它，否则返回 -1。
    /// </summary>
    public static int GetQmarkCode(string text)
    {
        return IsSingleCodePoint(text) ? ToCodePoint(text) : -1;
    }
}
