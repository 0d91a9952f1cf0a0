#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 一个部首下的字，按余下笔画数分行。
/// </summary>
internal sealed class RadicalStrokeRows
{
    private readonly List<List<int>> rows = new List<List<int>>();

    /// <summary>
    /// 把字加到第 row 行（余下笔画数）。
    /// </summary>
    public void Add(int row, int code)
    {
        while (rows.Count <= row) rows.Add(null);
        (rows[row] ?? (rows[row] = new List<int>())).Add(code);
    }

    /// <summary>
    /// 行数（最大余下笔画数加一）。
    /// </summary>
    public int GetRowCount() => rows.Count;

    /// <summary>
    /// 第 row 行的字；这一行没有字时为 null。
    /// </summary>
    public int[] GetCodes(int row) => row < rows.Count && rows[row] != null ? rows[row].ToArray() : null;
}
