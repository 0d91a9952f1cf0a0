#region Imports

using System.Collections;
using System.Xml;

#endregion Imports

/// <summary>
/// “项目”分区：根元素自身的设置（标题、图标、代码页、导航栏开关与位置、工具栏位置、主列）。
/// 本行的值是项目标题。
/// </summary>
internal sealed class ProjectNode : IXmlNodeWrapper
{
    private readonly XmlElement root;
    private readonly ConfigEntry[] entries;

    /// <summary>
    /// 建立根元素的设置分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    public ProjectNode(XmlElement root)
    {
        this.root = root;
        entries = new[]
        {
            new ConfigEntry("title", "标题", "字典包的标题，显示在字典列表中。", StringTable.GetString(1483921128)),
            new ConfigEntry("icon", "图标", "图标文件（相对于配置文件所在的文件夹）。", StringTable.GetString(1483921146)),
            new ConfigEntry("codepage", "代码页", "页面文字的编码名，如 utf-8、gb2312、big5。", StringTable.GetString(1483920976)),
            new FlaggedEntry("navi", "导航栏", "是否显示导航栏（开或关）。", StringTable.GetString(1483920975)),
            new ValueEntry("navitabpos", "导航栏位置", "导航栏的位置，0 至 8；默认为 4。", StringTable.GetString(1483920935), EntryKind.Natural_Number),
            new ValueEntry("toolbarpos", "工具栏位置", "工具栏的位置，0 至 8；默认为 4。", StringTable.GetString(1483920937), EntryKind.Natural_Number),
            new ValueEntry("primary", "主列", "查询结果按它排序的列：“列”分区中一列的值或序号。", StringTable.GetString(1483920350), EntryKind.Boolean_Value),
        };
    }

    public XmlElement GetElement() => root;

    public ConfigEntry GetValueEntry() => entries[0];

    public bool HasChildren() => true;

    public IEnumerable Children() => entries;

    public string Description() => "项目：字典包本身的设置，写在根元素 <" + root.Name + "> 上。";

    public string ImageKey() => StringTable.GetString(1483920748);

    public string DisplayLabel() => "项目";
}
