#region Imports

using System.Collections.Generic;
using System.Globalization;

#endregion Imports

/// <summary>
/// 词典包的一列：名称、分组键、取值格式、格式化器与显示方式。由 ProjectDefinition 从定义的列读出。
/// </summary>
public sealed partial class ColumnInfo
{
    private readonly string name;
    private readonly string groupKey;
    private readonly string value;
    private readonly string escaperName;
    private readonly List<SortCriterion> sortCriteria = new List<SortCriterion>();
    private TextEscaper formatter;

    /// <param name="name">列名。</param>
    /// <param name="groupKey">所属行模板的键。</param>
    /// <param name="value">值的格式（{0} 为取出的值）。</param>
    /// <param name="escaperName">格式化器的名称（TextEscaper.Create）。</param>
    public ColumnInfo(string name, string groupKey, string value, string escaperName)
    {
        this.name = name;
        this.groupKey = groupKey;
        this.value = value;
        this.escaperName = escaperName;
    }

    /// <summary>是否显示。</summary>
    public bool IsVisible { get; set; } = true;

    /// <summary>值的样式（定义的 style 属性）。</summary>
    public string Format { get; set; } = string.Empty;

    public string Alignment { get; set; }

    /// <summary>是否为词条的键。</summary>
    public bool IsKey { get; set; }

    public bool IsSortable { get; set; } = true;

    public string DataType { get; set; }

    public string DataSource { get; set; }

    /// <summary>说明。</summary>
    public string Description { get; set; }

    public string DefaultValue { get; set; }

    public bool IsRequired { get; set; }

    /// <summary>遇到本列时重新计数的列（从 0 起的序号，以逗号分隔）。</summary>
    public string Indexes { get; set; }

    /// <summary>
    /// 加入一条排序条件。
    /// </summary>
    internal void AddSortCriterion(SortCriterion criterion) => sortCriteria.Add(criterion);

    public string GetName() => name;

    public string Name() => name;

    public string GroupKey() => groupKey;

    public string Caption() => Description;

    public string Style() => Format;

    public string ResetList() => Indexes;

    /// <summary>
    /// 格式化器；没有指定时为 null。
    /// </summary>
    public TextEscaper Formatter()
    {
        if (formatter == null)
            formatter = TextEscaper.Create(escaperName);
        return formatter;
    }

    /// <summary>
    /// 按本列的格式写出取出的值。
    /// </summary>
    public string FormatValue(string text) =>
        string.IsNullOrEmpty(value) ? text : string.Format(CultureInfo.InvariantCulture, value, text);
}
