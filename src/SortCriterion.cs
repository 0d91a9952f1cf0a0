#region Imports

using System.Xml.XPath;

#endregion Imports

/// <summary>
/// 一条排序条件（定义中的 &lt;sort select=".." order="descending" type="number"/&gt;）。
/// </summary>
internal sealed class SortCriterion
{
    public SortCriterion(XPathExpression select, XmlSortOrder order, XmlDataType dataType)
    {
        Select = select;
        Order = order;
        DataType = dataType;
    }

    /// <summary>排序键的表达式。</summary>
    public XPathExpression Select { get; }

    public XmlSortOrder Order { get; }

    public XmlDataType DataType { get; }

    /// <summary>
    /// 把本条件加到一个节点集表达式上。
    /// </summary>
    public void AddSortTo(XPathExpression expression) =>
        expression.AddSort(Select, Order, XmlCaseOrder.None, string.Empty, DataType);
}
