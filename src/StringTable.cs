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
        [1483892006] = "设置 {2} 个对象的勾选状态用时 {0} 毫秒 / {1} 刻",
        [1483892291] = "树形列表不接受整张列表的筛选器。",
        [1483892368] = "虚拟列表的分组必须有行数。",
        [1483892430] = "虚拟列表的分组不应放入行，只记行数。",
        [1483892468] = "virtualListSize",
        [1483892537] = "处理 {0} 变更（{1} 行）用时 {2} 毫秒",
        [1483896455] = "数据来源分发器尚未建立。",
        [1483896510] = "ID",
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
