/*
 * Returns the text between a start marker and an end marker, using the string's start or end when
 * a marker is empty or not found.
 */
#region Imports

using System;

#endregion Imports

#region TextExtractor

/// <summary>
/// 辅助类。
/// </summary>
internal sealed class TextExtractor
{
    /// <summary>
    /// 得到字符串的界定内容。
    /// </summary>
    /// <param name="text">字符串。</param>
    /// <param name="start">头界。</param>
    /// <param name="final">末界。</param>
    public string ExtractBetween(
        string text, string start, string final)
    {
        int index;
        if (String.IsNullOrEmpty(start))
        {
            index = 0;
        }
        else
        {
            index = text.IndexOf(start);
            if (index == -1)
            {
                index = 0;
                System.Diagnostics.Debug.WriteLine(
                    StringTable.Get(1483866607) + start); // 找不到指定头界
            }
            else
            {
                // Moving past the marker leaves it out of the result; for "a[b]c" with start "[",
                // index becomes 1 + 1 = 2.
                index += start.Length;
            }
        }

        int last;
        if (String.IsNullOrEmpty(final))
        {
            last = text.Length; // 自动计算末界
        }
        else
        {
            // The end marker is searched for only from the start position, so an earlier
            // occurrence is ignored; for "a[b]c" with final "]", last is 3 and the result is "b".
            last = text.IndexOf(final, index);
            if (last == -1)
            {
                last = text.Length; // 指向最后一个字符
                System.Diagnostics.Debug.WriteLine(
                    StringTable.Get(1483866607) + final); // 找不到指定末界
            }
        }

        return text.Substring(index, last - index);
    }
}

#endregion TextExtractor
