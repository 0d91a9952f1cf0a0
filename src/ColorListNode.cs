#region Imports

using System.Xml;

#endregion Imports

/// <summary>
/// “颜色表”分区：colors/color 元素，各有名称与网页颜色；列的颜色从这张表中选取。
/// </summary>
internal sealed class ColorListNode : ListSectionNode
{
    /// <summary>
    /// 建立颜色表分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    public ColorListNode(XmlElement root)
        : base(root, "colors", "color", "颜色表", "颜色表：列的颜色从这里选取。每种颜色有名称与网页颜色值（#RRGGBB 或颜色名）。", StringTable.GetString(1483920766))
    {
    }

    protected override ItemNode CreateItem(XmlElement element)
    {
        ConfigEntry name = new ConfigEntry(StringTable.GetString(1483921069), "名称", "颜色的名称，显示在选择菜单中。", StringTable.GetString(1483921069));
        ConfigEntry value = new ConfigEntry(StringTable.GetString(1483921083), "颜色", "网页颜色：#RRGGBB 或颜色名（如 red）。", StringTable.GetString(1483921083), EntryKind.WebColor_Value);
        return new ItemNode(element, StringTable.GetString(1483920653), "颜色表中的一种颜色。", name, value, name, value);
    }
}
