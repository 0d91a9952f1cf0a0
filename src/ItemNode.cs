#region Imports

using System.Collections;
using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 列表分区中的一项：包装一个元素，名称取自它的名称属性，子节点是它的各值项；命令“删除”从文档中移除它。
/// </summary>
internal sealed class ItemNode : IXmlNodeWrapper, IContainerNode
{
    private readonly XmlElement element;
    private readonly string imageKey;
    private readonly string description;
    private readonly ConfigEntry labelEntry;
    private readonly ConfigEntry valueEntry;
    private readonly ConfigEntry[] entries;

    /// <summary>
    /// 建立列表中的一项。
    /// </summary>
    /// <param name="element">项的元素。</param>
    /// <param name="imageKey">图像键。</param>
    /// <param name="description">说明。</param>
    /// <param name="labelEntry">给出项名称的值项。</param>
    /// <param name="valueEntry">显示在项本行的值项。</param>
    /// <param name="entries">项的全部值项（子节点）。</param>
    public ItemNode(XmlElement element, string imageKey, string description, ConfigEntry labelEntry, ConfigEntry valueEntry, params ConfigEntry[] entries)
    {
        this.element = element;
        this.imageKey = imageKey;
        this.description = description;
        this.labelEntry = labelEntry;
        this.valueEntry = valueEntry;
        this.entries = entries;
    }

    public XmlElement GetElement() => element;

    public ConfigEntry GetValueEntry() => valueEntry;

    public bool HasChildren() => entries.Length > 0;

    public IEnumerable Children() => entries;

    public IEnumerable<CommandInfo> GetCommands() => new[] { new CommandInfo("remove", "删除") };

    public void RunCommand(string name)
    {
        if (name == "remove" && element.ParentNode != null) element.ParentNode.RemoveChild(element);
    }

    public string Description() => description;

    public string ImageKey() => imageKey;

    /// <summary>
    /// 项的名称；没有名称时为元素名。
    /// </summary>
    public string DisplayLabel()
    {
        string label = labelEntry.GetValue(element);
        return label.Length > 0 ? label : element.Name;
    }
}
