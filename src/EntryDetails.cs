#region Imports

using System;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 词典包的说明：名称、全称、作者、版本、描述、来源、图标、预览文件、列与行模板。
/// 由 ProjectDefinition 从词典包的定义读出。
/// </summary>
public sealed class EntryDetails
{
    private static readonly char[] lineBreaks = new char[] { '\r', '\n' };

    private readonly string id;
    private readonly string title;
    private readonly string iconName;
    private readonly string author;
    private readonly List<string> itemList = new List<string>();
    private readonly List<RowTemplate> includeItemList = new List<RowTemplate>();
    private readonly List<ColumnInfo> columns = new List<ColumnInfo>();
    private byte[] iconData;

    public EntryDetails() { }

    /// <param name="name">词典包的名称（定义的 file 属性，或文件名）。</param>
    /// <param name="title">全称。</param>
    /// <param name="icon">图标在词典包中的条目名。</param>
    /// <param name="author">作者。</param>
    public EntryDetails(string name, string title, string icon, string author)
    {
        id = name;
        this.title = title;
        iconName = icon;
        this.author = author;
    }

    /// <summary>来源：安装的文件（installedfiles），或定义文件的路径。</summary>
    public string SourcePath { get; set; }

    /// <summary>版本（定义的 codeword 属性）。</summary>
    public string MetaKeyword { get; set; }

    /// <summary>描述（定义的 description 属性，可有多行）。</summary>
    public string MetaDescription { get; set; }

    /// <summary>定义的 codepage 属性。</summary>
    public string MetaEncoding { get; set; }

    /// <summary>词典包中的预览文件（InclusionDB/include）。</summary>
    public IList<string> ItemList => itemList;

    /// <summary>行模板：分组键与标题（chminclude/property）。</summary>
    public IList<RowTemplate> IncludeItemList => includeItemList;

    /// <summary>词典包的列。</summary>
    public IList<ColumnInfo> Columns => columns;

    /// <summary>图标在词典包中的条目名。</summary>
    public string IconName => iconName;

    /// <summary>
    /// 设置图标的数据（ArchiveReader 从词典包中读出）。
    /// </summary>
    internal void SetIconData(byte[] value) => iconData = value;

    public string Id() => id;

    public string Title() => title;

    public string Author() => author;

    public string Source() => SourcePath;

    public string Version() => MetaKeyword;

    public string Notes() => MetaDescription;

    public IList<string> Files() => itemList;

    public IList<RowTemplate> Templates() => includeItemList;

    /// <summary>
    /// 描述的第一行；其余各行由 NotesOtherLines 给出。
    /// </summary>
    public string NotesFirstLine() => SplitNotes()[0];

    /// <summary>
    /// 描述第一行之后的各行。
    /// </summary>
    public IEnumerable<string> NotesOtherLines()
    {
        string[] lines = SplitNotes();
        for (int i = 1; i < lines.Length; i++)
            yield return lines[i];
    }

    public byte[] IconData() => iconData;

    private string[] SplitNotes() =>
        (MetaDescription ?? string.Empty).Replace("\r\n", "\n").Split(lineBreaks);
}
