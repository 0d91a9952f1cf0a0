#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 一个字的数据：部首、普通话读音与粤语读音。
/// </summary>
internal sealed class CodePointInfo2
{
    private static readonly Record none = Record.FromCode(0xffff);
    private readonly List<Record> records = new List<Record>();
    private readonly List<NameEntry> aliases = new List<NameEntry>();
    private readonly List<AliasEntry> sources = new List<AliasEntry>();

    internal void AddRecord(Record record) => records.Add(record);

    internal void AddAlias(NameEntry alias) => aliases.Add(alias);

    internal void AddSource(AliasEntry source) => sources.Add(source);

    /// <summary>
    /// 主部首；没有时其码为 0xffff。
    /// </summary>
    public Record Primary() => records.Count > 0 ? records[0] : none;

    /// <summary>
    /// 全部部首；没有时为 null。
    /// </summary>
    public Record[] Records() => records.Count > 0 ? records.ToArray() : null;

    /// <summary>
    /// 普通话读音；没有时为 null。
    /// </summary>
    public NameEntry[] Aliases() => aliases.Count > 0 ? aliases.ToArray() : null;

    /// <summary>
    /// 粤语读音；没有时为 null。
    /// </summary>
    public AliasEntry[] Sources() => sources.Count > 0 ? sources.ToArray() : null;
}
