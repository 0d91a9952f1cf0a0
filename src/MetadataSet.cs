#region Imports

using System;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 样式表：按媒体分组，每组把选择器（元素名或 .类名）对到它的样式条目。
/// </summary>
internal sealed class MetadataSet
{
    public Dictionary<string, Dictionary<string, List<DocEntry>>> Groups { get; } = new Dictionary<string, Dictionary<string, List<DocEntry>>>();

    /// <summary>
    /// 加入一条样式。
    /// </summary>
    public void Add(string selector, string media, DocEntry entry)
    {
        if (!Groups.TryGetValue(media, out var group))
            Groups[media] = group = new Dictionary<string, List<DocEntry>>();
        if (!group.TryGetValue(selector, out var entries))
            group[selector] = entries = new List<DocEntry>();
        entries.Add(entry);
    }

    /// <summary>
    /// 选择器在该媒体下的样式条目；没有时为 null。
    /// </summary>
    public IEnumerable<DocEntry> Find(string selector, string media)
    {
        if (Groups.TryGetValue(media, out var group) && group.TryGetValue(selector, out var entries))
            return entries;
        return null;
    }
}

/// <summary>
/// 一条样式：属性名到值。
/// </summary>
internal sealed class DocEntry
{
    public Dictionary<string, string> Values { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
}

/// <summary>
/// 由 style 属性的文字（"name: value; …"）生成样式条目。
/// </summary>
internal static class EntryFactory
{
    public static DocEntry Create(string tag, string styleText)
    {
        var entry = new DocEntry();
        foreach (string declaration in (styleText ?? string.Empty).Split(';'))
        {
            int colon = declaration.IndexOf(':');
            if (colon > 0)
                entry.Values[declaration.Substring(0, colon).Trim()] = declaration.Substring(colon + 1).Trim();
        }
        return entry;
    }
}

/// <summary>
/// 浏览器默认的样式表。
/// </summary>
internal static class Catalog
{
    private static MetadataSet defaults;

    public static MetadataSet GetDefault()
    {
        if (defaults == null)
        {
            var set = new MetadataSet();
            string all = StringTable.Get(1483866422);
            foreach (string block in new[] { "html", "body", "div", "p", "ul", "ol", "table", "h1", "h2", "h3", "hr" })
                set.Add(block, all, EntryFactory.Create(block, "display: block"));
            set.Add("b", all, EntryFactory.Create("b", "font-weight: bold"));
            set.Add("i", all, EntryFactory.Create("i", "font-style: italic"));
            defaults = set;
        }
        return defaults;
    }
}
