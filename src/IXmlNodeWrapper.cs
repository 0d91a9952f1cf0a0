#region Imports

using System.Collections;
using System.Xml;

#endregion Imports

/// <summary>
/// 包装配置文档中一个元素的树节点：它的值项写在这个元素上，它的子节点是值项、其他节点或元素。
/// </summary>
internal interface IXmlNodeWrapper : IDocumentNode
{
    /// <summary>
    /// 节点所包装的元素（值项读写它的属性）。
    /// </summary>
    XmlElement GetElement();

    /// <summary>
    /// 显示在节点本行值列中的值项；没有时为 null。
    /// </summary>
    ConfigEntry GetValueEntry();

    /// <summary>
    /// 节点有没有子节点（能否展开）。
    /// </summary>
    bool HasChildren();

    /// <summary>
    /// 节点的子节点。
    /// </summary>
    IEnumerable Children();
}
