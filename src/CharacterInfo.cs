#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 一个字的数据：部首、普通话读音与粤语读音。
/// </summary>
internal sealed class CharacterInfo
{
    private static readonly Record none = Record.FromCode(0xffff);
    private readonly List<Record> radicals = new List<Record>();
    private readonly List<NameEntry> mandarinReadings = new List<NameEntry>();
    private readonly List<AliasEntry> cantoneseReadings = new List<AliasEntry>();

    internal void AddRadical(Record radical) => radicals.Add(radical);

    internal void AddMandarinReading(NameEntry reading) => mandarinReadings.Add(reading);

    internal void AddCantoneseReading(AliasEntry reading) => cantoneseReadings.Add(reading);

    /// <summary>
    /// 主部首；没有时其码为 0xffff。
    /// </summary>
    public Record PrimaryRadical() => radicals.Count > 0 ? radicals[0] : none;

    /// <summary>
    /// 全部部首；没有时为 null。
    /// </summary>
    public Record[] Radicals() => radicals.Count > 0 ? radicals.ToArray() : null;

    /// <summary>
    /// 普通话读音；没有时为 null。
    /// </summary>
    public NameEntry[] MandarinReadings() => mandarinReadings.Count > 0 ? mandarinReadings.ToArray() : null;

    /// <summary>
    /// 粤语读音；没有时为 null。
    /// </summary>
    public AliasEntry[] CantoneseReadings() => cantoneseReadings.Count > 0 ? cantoneseReadings.ToArray() : null;
}
