#region Imports

using System.Globalization;

#endregion Imports

/// <summary>
/// 词典包的一列在结果页面中的显示方式（HtmlPageBuilder）：图标、计数、合并与占位符。
/// 定义中没有这些设置，取默认值：不显示图标、不计数、不合并。
/// </summary>
public sealed partial class ColumnInfo
{
    /// <summary>列的图标（标签文字）。</summary>
    public string Icon() => null;

    public bool ShowIcon() => false;

    /// <summary>计数的格式（{0} 为序号）；为空时不计数。</summary>
    public string CounterFormat() => null;

    public string FormatCounter(int count) => string.Format(CultureInfo.InvariantCulture, CounterFormat() ?? "{0}", count);

    /// <summary>相邻的同列值是否并入一格。</summary>
    public bool IsMerged() => false;

    /// <summary>值中代表查找词的占位符；为空时没有。</summary>
    public string Placeholder() => null;

    /// <summary>并入一格的值之间的分隔符。</summary>
    public string Separator() => "；";
}
