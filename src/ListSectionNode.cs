#region Imports

using System.Collections;
using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 根元素下一个元素列表的分区（列、颜色表、数据来源、模板）：子节点是列表的各项，
/// 命令“添加”在文档中加一项（需要时先建立列表元素）。
/// </summary>
internal abstract class ListSectionNode : IXmlNodeWrapper, IContainerNode
{
    private readonly XmlElement root;
    private readonly string listName;
    private readonly string itemName;
    private readonly string label;
    private readonly string description;
    private readonly string imageKey;
    private readonly Dictionary<XmlElement, ItemNode> items = new Dictionary<XmlElement, ItemNode>();

    /// <summary>
    /// 建立分区。
    /// </summary>
    /// <param name="root">文档的根元素。</param>
    /// <param name="listName">列表元素名；null 为各项直接在根元素下。</param>
    /// <param name="itemName">项的元素名。</param>
    /// <param name="label">分区名称。</param>
    /// <param name="description">说明。</param>
    /// <param name="imageKey">图像键。</param>
    protected ListSectionNode(XmlElement root, string listName, string itemName, string label, string description, string imageKey)
    {
        this.root = root;
        this.listName = listName;
        this.itemName = itemName;
        this.label = label;
        this.description = description;
        this.imageKey = imageKey;
    }

    /// <summary>
    /// 为列表中的一个元素建立项。
    /// </summary>
    protected abstract ItemNode CreateItem(XmlElement element);

    public XmlElement GetElement() => root;

    public ConfigEntry GetValueEntry() => null;

    public bool HasChildren() => root.SelectSingleNode(GetPath()) != null;

    /// <summary>
    /// 列表的各项；同一元素总是同一个项（树的展开与选中按项记住）。
    /// </summary>
    public IEnumerable Children()
    {
        List<ItemNode> children = new List<ItemNode>();
        foreach (XmlElement element in root.SelectNodes(GetPath()))
        {
            if (!items.TryGetValue(element, out ItemNode item)) items[element] = item = CreateItem(element);
            children.Add(item);
        }
        return children;
    }

    public IEnumerable<CommandInfo> GetCommands() => new[] { new CommandInfo("add", "添加") };

    public void RunCommand(string name)
    {
        if (name != "add") return;
        XmlElement list = root;
        if (listName != null)
        {
            list = root[listName] ?? (XmlElement)root.AppendChild(root.OwnerDocument.CreateElement(listName));
        }
        list.AppendChild(root.OwnerDocument.CreateElement(itemName));
    }

    private string GetPath() => listName == null ? itemName : listName + "/" + itemName;

    public string Description() => description;

    public string ImageKey() => imageKey;

    public string DisplayLabel() => label;
}
