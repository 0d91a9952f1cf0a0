#region Imports

using System.Xml;

#endregion Imports

/// <summary>
/// “模板”分区：chminclude/property 元素，各有键与文件。
/// </summary>
internal sealed class TemplateListNode : ListSectionNode
{
    /// <summary>
    /// 建立模板分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    public TemplateListNode(XmlElement root)
        : base(root, "chminclude", "property", "模板", "模板：条目页面使用的模板文件，每个有键与文件。", StringTable.GetString(1483920696))
    {
    }

    protected override ItemNode CreateItem(XmlElement element)
    {
        ConfigEntry key = new ConfigEntry(StringTable.GetString(1483921069), "键", "模板的键。", StringTable.GetString(1483921069));
        ConfigEntry file = new ConfigEntry(StringTable.GetString(1483921083), "文件", "模板文件的相对路径。", StringTable.GetString(1483916104));
        return new ItemNode(element, StringTable.GetString(1483916104), "一个模板。", key, file, key, file);
    }
}
