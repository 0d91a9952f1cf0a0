#region Imports

using System.Collections.Generic;
using System.Drawing;

#endregion Imports

/// <summary>
/// 排好版的 HTML 盒子树中的一个节点：标记、子节点、文字段与各行所占的区域。
/// Type 是 display（block、table……），Subtype 是 position，Kind 是 visibility。
/// </summary>
internal sealed class DocumentNode
{
    public DocumentNode(DocumentInfo document, NodeTag tag)
    {
        Document = document;
        Tag = tag;
    }

    public DocumentInfo Document { get; }

    public NodeTag Tag { get; }

    public DocumentNode ParentNode { get; private set; }

    public List<DocumentNode> Children { get; } = new List<DocumentNode>();

    public List<TextRun> Runs { get; } = new List<TextRun>();

    public List<TextLine> Lines { get; } = new List<TextLine>();

    public Dictionary<TextLine, RectangleF> LineRegions { get; } = new Dictionary<TextLine, RectangleF>();

    public NodeFormatting Formatting { get; set; }

    public string Type { get; set; }

    public string Subtype { get; set; }

    public string Kind { get; set; }

    /// <summary>是否为行内节点。</summary>
    public bool IsValid { get; set; }

    /// <summary>是否可以点击。</summary>
    public bool HasContent { get; set; }

    /// <summary>是否为 br 元素。</summary>
    public bool IsCollapsible { get; set; }

    public float SpaceWidth { get; set; }

    public RectangleF PageBoundingBox { get; set; }

    public RectangleF ContentBoundingBox { get; set; }

    /// <summary>
    /// 加入子节点。
    /// </summary>
    public DocumentNode Add(DocumentNode child)
    {
        child.ParentNode = this;
        Children.Add(child);
        return child;
    }

    /// <summary>
    /// 加入一段文字。
    /// </summary>
    public TextRun AddRun(string text)
    {
        var run = new TextRun(this, text);
        Runs.Add(run);
        return run;
    }

    /// <summary>
    /// 本节点标记的属性；没有标记或属性时为 defaultValue。
    /// </summary>
    public string GetAttribute(string name, string defaultValue) => Tag == null ? defaultValue : Tag.GetAttribute(name, defaultValue);
}

/// <summary>
/// 节点的标记：元素名与属性。
/// </summary>
internal sealed class NodeTag
{
    public NodeTag(string name, bool isSelfClosing = false)
    {
        Name = name;
        IsSelfClosing = isSelfClosing;
    }

    public string Name { get; }

    public bool IsSelfClosing { get; }

    public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

    public bool HasAttributes => Attributes.Count > 0;

    public string GetAttribute(string name, string defaultValue) => Attributes.TryGetValue(name, out string value) ? value : defaultValue;
}

/// <summary>
/// 节点的文字格式。
/// </summary>
internal sealed class NodeFormatting
{
    public bool HasTrailingSpace { get; set; }
}

/// <summary>
/// 整个文档：它的样式表。
/// </summary>
internal sealed class DocumentInfo
{
    public MetadataSet Metadata { get; set; } = new MetadataSet();
}

/// <summary>
/// 一段文字：所在节点、位置与选中的部分（-1 表示没有界限）。
/// </summary>
internal sealed class TextRun
{
    public TextRun(DocumentNode owner, string text)
    {
        Owner = owner;
        Text = text;
    }

    public DocumentNode Owner { get; }

    public string Text { get; }

    public RectangleF Bounds { get; set; }

    /// <summary>是否为图片。</summary>
    public bool StartsLine { get; set; }

    public bool HasLeadingSpace { get; set; }

    public bool HasTrailingSpace { get; set; }

    public bool IsSelected { get; set; }

    public int SelectionStart { get; set; } = -1;

    public int SelectionEnd { get; set; } = -1;
}

/// <summary>
/// 一行：行中各节点的区域与文字段。
/// </summary>
internal sealed class TextLine
{
    public Dictionary<DocumentNode, RectangleF> NodeRegions { get; } = new Dictionary<DocumentNode, RectangleF>();

    public List<TextRun> Runs { get; } = new List<TextRun>();
}

/// <summary>
/// 输出 HTML 的方式。
/// </summary>
internal enum RenderMode
{
    /// <summary>样式展开到各元素的 style 属性。</summary>
    Expanded,

    /// <summary>样式表写在 head 中。</summary>
    WithMetadata
}

/// <summary>
/// 区域表的取值。
/// </summary>
internal static class RegionLookup
{
    /// <summary>
    /// 表中的第一个区域；表为空时为 defaultValue。
    /// </summary>
    public static TValue ValueOrDefault<TKey, TValue>(IDictionary<TKey, TValue> regions, TValue defaultValue)
    {
        foreach (var pair in regions)
            return pair.Value;
        return defaultValue;
    }
}
