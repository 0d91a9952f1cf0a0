#region Imports

using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

#endregion Imports

/// <summary>
/// 读出元素下的排序条件（&lt;sort&gt; 子元素）。
/// </summary>
internal static class SortCriteriaReader
{
    /// <summary>
    /// 把 element 的各个 &lt;sort&gt; 子元素加入 criteria；表达式有误时抛出 XsltException。
    /// </summary>
    public static void Read(XmlElement element, List<SortCriterion> criteria)
    {
        foreach (XmlElement sort in element.SelectNodes("sort"))
        {
            string select = sort.GetAttribute("select");
            XPathExpression expression;
            try
            {
                expression = XPathExpression.Compile(select.Length > 0 ? select : ".");
            }
            catch (XPathException ex)
            {
                throw new XsltException("<sort> 的 select 不是正确的 XPath 表达式：" + select, ex);
            }
            XmlSortOrder order = sort.GetAttribute("order") == "descending" ? XmlSortOrder.Descending : XmlSortOrder.Ascending;
            XmlDataType type = sort.GetAttribute("type") == "number" ? XmlDataType.Number : XmlDataType.Text;
            criteria.Add(new SortCriterion(expression, order, type));
        }
    }
}
