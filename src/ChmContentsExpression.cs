#region Imports

using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 按 &lt;Contents&gt; 下的规则提取词条。
/// </summary>
internal sealed class ChmContentsExpression : ChmExpression
{
    public ChmContentsExpression(IList<ColumnInfo> columns, XmlElement element)
        : base(columns, (XmlElement)element.SelectSingleNode("Contents")) { }
}
