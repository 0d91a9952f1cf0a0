#region Imports

using System.Xml;

#endregion Imports

/// <summary>
/// “数据来源”分区：根元素下的 InfoType 元素，各有网址、语言、代码页与排除开关。
/// </summary>
internal sealed class SourceListNode : ListSectionNode
{
    /// <summary>
    /// 建立数据来源分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    public SourceListNode(XmlElement root)
        : base(root, null, "InfoType", "数据来源", "数据来源：字典包读取的目录或索引文件（InfoType）。", StringTable.GetString(1483920730))
    {
    }

    protected override ItemNode CreateItem(XmlElement element)
    {
        ConfigEntry url = new ConfigEntry("url", "网址", "来源文件的网址或相对路径。", StringTable.GetString(1483916104));
        ConfigEntry lang = new ConfigEntry("lang", "语言", "来源的语言，如 zh-CN。", StringTable.GetString(1483921083));
        return new ItemNode(element, StringTable.GetString(1483926471), "一个数据来源。", url, lang,
            url,
            lang,
            new ConfigEntry("codepage", "代码页", "来源文件的编码名；空为系统默认。", StringTable.GetString(1483920976)),
            new FlaggedEntry("exclude", "排除", "是否排除这个来源（开或关）。", StringTable.GetString(1483920954)));
    }
}
