#region Imports

using System.Xml;

#endregion Imports

/// <summary>
/// “列”分区：columns/column 元素，字典条目的各列（名称、标题、分组、类型、对齐、显示、颜色、来源列、宽度）。
/// </summary>
internal sealed class ColumnListNode : ListSectionNode
{
    /// <summary>
    /// 建立列分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    public ColumnListNode(XmlElement root)
        : base(root, "columns", "column", "列", "列：字典条目的各列。主列与来源列按值或序号（从 1 起）引用这里的列。", StringTable.GetString(1483920705))
    {
    }

    protected override ItemNode CreateItem(XmlElement element)
    {
        ConfigEntry name = new ConfigEntry(StringTable.GetString(1483921069), "名称", "列的名称。", StringTable.GetString(1483921069));
        ConfigEntry value = new ConfigEntry(StringTable.GetString(1483921083), "值", "列的值（标题），其他值项按它引用本列。", StringTable.GetString(1483921083));
        return new ItemNode(element, StringTable.GetString(1483920666), "字典条目的一列。", name, value,
            name,
            value,
            new ConfigEntry(StringTable.GetString(1483921114), "分组", "列所在的表；空为第一张表。", StringTable.GetString(1483921114)),
            new ConfigEntry(StringTable.GetString(1483920997), "类型", "列的数据类型。", StringTable.GetString(1483920997)),
            new ConfigEntry(StringTable.GetString(1483921038), "对齐", "列的对齐方式，如 left、center、right。", StringTable.GetString(1483921038)),
            new FlaggedEntry(StringTable.GetString(1483920954), "显示", "是否显示本列（开或关）。", StringTable.GetString(1483920954)),
            new ValueEntry("color", "颜色", "列文字的颜色：颜色表中的一种。", StringTable.GetString(1483921041), EntryKind.WebColor_Value),
            new ValueEntry(StringTable.GetString(1483921020), "来源列", "本列的值由哪些列得来：若干列的值或序号，以逗号分隔。", StringTable.GetString(1483921020), EntryKind.Only_Values),
            new ValueEntry("width", "宽度", "列的相对宽度，不小于 0 的数；0 为自动。", StringTable.GetString(1483921110), EntryKind.Rational_Number));
    }
}
