#region Imports

using System.Collections;
using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// “元素”分区：根元素下的全部子元素，按文档中的次序原样列出（只显示元素名）。
/// </summary>
internal sealed class ElementListNode : IXmlNodeWrapper
{
    private readonly XmlElement root;

    /// <summary>
    /// 建立元素分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    public ElementListNode(XmlElement root) => this.root = root;

    public XmlElement GetElement() => root;

    public ConfigEntry GetValueEntry() => null;

    public bool HasChildren() => root.SelectSingleNode("*") != null;

    public IEnumerable Children()
    {
        List<XmlElement> children = new List<XmlElement>();
        foreach (XmlElement element in root.SelectNodes("*")) children.Add(element);
        return children;
    }

    public string Description() => "元素：根元素下的全部子元素，按文档中的次序列出。";

    public string ImageKey() => StringTable.GetString(1483920680);

    public string DisplayLabel() => "元素";
}
