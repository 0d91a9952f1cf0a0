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
        [1483866607] = "未找到界定符：",
        [1483873763] = "count",
        [1483887505] = "000",
        [1483896383] = "内部异常：{0}",
        [1483896415] = "值：{0}（{1}）",
        [1483896417] = "语义异常：",
        [1483896443] = "位置：{0}",
        [1483921652] = ".",
        [1483925913] = ":",
        [1483985175] = "此条目需要密码。",
        [1483985441] = "plainText",
        [1483985457] = "要加密的字节数超出了明文的长度。",
        [1483985580] = "要解密的字节数超出了密文的长度。",
        [1483985631] = "cipherText",
        [1483985649] = "密码不正确。",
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
