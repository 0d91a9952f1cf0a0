#region Imports

using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 提取方式的规则：由 QueryNode 解析。
/// </summary>
internal abstract partial class ChmExpression
{
    private readonly List<QueryNode> nodes = new List<QueryNode>();

    /// <summary>解析出的规则。</summary>
    public IList<QueryNode> GetNodes() => nodes;

    partial void ParseRules(IList<ColumnInfo> columns, XmlElement element) => QueryNode.ParseNodes(columns, element, nodes);
}
