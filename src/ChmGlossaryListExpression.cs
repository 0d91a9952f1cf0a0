#region Imports

using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 按 &lt;GlossaryList&gt; 下的规则提取词汇表的词条。
/// </summary>
internal sealed class ChmGlossaryListExpression : ChmExpression
{
    public ChmGlossaryListExpression(IList<ColumnInfo> columns, XmlElement element)
        : base(columns, (XmlElement)element.SelectSingleNode("GlossaryList")) { }
}
