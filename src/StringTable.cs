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
        [1483877002] = "ViewSettings.xml",
        [1483877013] = "FontSettings.xml",
        [1483877024] = "UserSettings.xml",
        [1483877035] = "EditorSettings.xml",
        [1483877048] = "数据包中没有这个条目：",
        [1483877063] = "data",
        [1483877071] = "userindex.txt",
        [1483877092] = "打开数据包：",
        [1483877125] = "关闭数据包时出错：",
        [1483877161] = "数据长度：",
        [1483877213] = "条目数：",
        [1483877436] = "读取部首列表。",
        [1483877440] = "blocks",
        [1483877468] = "部首分行表读取完成。",
        [1483877482] = "粤语读音查字",
        [1483877487] = "读取部首分行表。",
        [1483877495] = "普通话读音查字",
        [1483877508] = "cantonese.syl",
        [1483877519] = "mandarin.syl",
        [1483877530] = "mandarin.map",
        [1483877541] = "cantonese.map",
        [1483877552] = "simplified",
        [1483877563] = "traditional",
        [1483877574] = "semantic",
        [1483877578] = "hanbox.zip",
        [1483877585] = "similar",
        [1483877596] = "canonical",
        [1483877597] = "资源初始化完成。",
        [1483877607] = "strokes",
        [1483877617] = "开始初始化资源。",
        [1483877632] = "raw",
        [1483877654] = "读取用户索引：",
        [1483877681] = "ranges",
        [1483877725] = "读取部件频次表。",
        [1483877738] = "parts.zip",
        [1483877753] = "列表对应表读取完成。",
        [1483877781] = "读取列表对应表。",
        [1483877798] = "读取对应表。",
        [1483877822] = "对应表读取完成。",
        [1483877862] = "records",
        [1483877873] = "部首列表读取完成。",
        [1483878130] = "读取码点文件：",
        [1483887505] = "000",
        [1483896383] = "内部异常：{0}",
        [1483896415] = "值：{0}（{1}）",
        [1483896417] = "语义异常：",
        [1483896443] = "位置：{0}",
        [1483899369] = "variants",
        [1483902875] = "components",
        [1483903760] = "Direction",
        [1483903784] = "发干后里面松系台只么制复",
        [1483903801] = "EditorSettings",
        [1483903815] = "乾後髮於餘藉瞭著",
        [1483904006] = "ExtendedChars",
        [1483904022] = "HighlightTraditional",
        [1483904042] = "SyncScroll",
        [1483904071] = "Compatibility",
        [1483904081] = "LineNumbers",
        [1483904097] = "MarkAmbiguous",
        [1483904139] = "Highlight",
        [1483904180] = "MarkConverted",
        [1483904199] = "ClearBeforePaste",
        [1483904222] = "CustomMaps",
        [1483904234] = "CopyResult",
        [1483904387] = "VariantKeys",
        [1483904436] = "ProtectEnd",
        [1483904452] = "Protect",
        [1483904475] = "ProtectStart",
        [1483904495] = "HighlightSimplified",
        [1483916803] = "MinCount",
        [1483916827] = "MaxCount",
        [1483916842] = "UpperBound",
        [1483916871] = "AllowClose",
        [1483916885] = "LowerBound",
        [1483916909] = "AllowMove",
        [1483916938] = "ShowNotes",
        [1483916956] = "AllowResize",
        [1483916971] = "ShowGrid",
        [1483916986] = "ShowLabels",
        [1483917216] = "ViewSettings",
        [1483917271] = "RequireTail",
        [1483917299] = "RequireHead",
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
