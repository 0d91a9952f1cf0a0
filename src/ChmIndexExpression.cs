#region Imports

using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 按 &lt;Index&gt; 下的规则提取按字索引的词条。
/// </summary>
internal sealed class ChmIndexExpression : ChmExpression
{
    public ChmIndexExpression(IList<ColumnInfo> columns, XmlElement element)
        : base(columns, (XmlElement)element.SelectSingleNode("Index")) { }
}
