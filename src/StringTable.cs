#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 字符串表：按编号取得程序使用的字符串。Get、GetString 与 ere 是同一张表的三个名字。
/// </summary>
internal static class StringTable
{
    private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
    {
        // 编号按数值排序，一行一个。
    };

    /// <summary>
    /// 取得编号对应的字符串。
    /// </summary>
    /// <param name="id">编号。</param>
    /// <returns>字符串。</returns>
    public static string Get(int id)
    {
        return strings[id];
    }

    public static string GetString(int id) => Get(id);

    public static string ere(int id) => Get(id);
}
