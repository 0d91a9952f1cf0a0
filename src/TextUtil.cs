#region Imports

using System;
using System.Text;

#endregion Imports

/// <summary>
/// 文字处理的常用操作（另一部分在 QueryNode.cs）。
/// </summary>
internal static partial class TextUtil
{
    /// <summary>
    /// 从某一位置起，把文字中出现的每个查找串换成对应的替换串（同一位置按查找串的先后取第一个匹配），
    /// 换上的文字不再参与查找。
    /// </summary>
    /// <param name="value">文字。</param>
    /// <param name="search">查找串。</param>
    /// <param name="replacements">替换串，与查找串一一对应。</param>
    /// <param name="startIndex">开始查找的位置，之前的文字不变。</param>
    /// <returns>替换后的文字。</returns>
    [Marked]
    public static string ReplaceAllPairs(string value, string[] search, string[] replacements, int startIndex)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        var builder = new StringBuilder(value.Length);
        builder.Append(value, 0, startIndex);
        int index = startIndex;
        while (index < value.Length)
        {
            int pair = -1;
            for (int k = 0; k < search.Length; k++)
            {
                if (!string.IsNullOrEmpty(search[k]) && string.CompareOrdinal(value, index, search[k], 0, search[k].Length) == 0)
                {
                    pair = k;
                    break;
                }
            }
            if (pair < 0)
            {
                builder.Append(value[index++]);
                continue;
            }
            builder.Append(replacements[pair]);
            index += search[pair].Length;
        }
        return builder.ToString();
    }
}
