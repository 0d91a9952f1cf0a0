#region Imports

using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 一个 &lt;InfoType&gt; 的词条提取方式：它的规则元素与规则（规则由 QueryNode 解析，见 ChmExpression.Rules.cs）。
/// </summary>
internal abstract partial class ChmExpression
{
    /// <param name="columns">词典包的列。</param>
    /// <param name="element">放规则的元素；没有规则时为 null。</param>
    protected ChmExpression(IList<ColumnInfo> columns, XmlElement element)
    {
        Element = element;
        if (element != null)
            ParseRules(columns, element);
    }

    /// <summary>放规则的元素。</summary>
    public XmlElement Element { get; }

    partial void ParseRules(IList<ColumnInfo> columns, XmlElement element);
}
