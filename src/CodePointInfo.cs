#region Imports

using System.Text;

#endregion Imports

/// <summary>
/// 一个部首：在部首表中的序号、它的统一汉字（字块所画的字）、笔画数与读音。
/// </summary>
internal sealed class CodePointInfo : DataItem
{
    private static CodePointInfo[] all;
    private readonly int index;
    private readonly Record radical;

    private CodePointInfo(int index, Record radical)
    {
        this.index = index;
        this.radical = radical;
        SetCodePoint(radical.Value());
    }

    /// <summary>
    /// 全部部首，按部首序。
    /// </summary>
    public static CodePointInfo[] GetAll()
    {
        if (all == null)
        {
            Record[] records = ResourceLoader.GetRecords();
            all = new CodePointInfo[records.Length];
            for (int i = 0; i < all.Length; i++)
                all[i] = new CodePointInfo(i, records[i]);
        }
        return all;
    }

    public static CodePointInfo FromIndex(int index) => GetAll()[index];

    /// <summary>
    /// 部首个数。
    /// </summary>
    public static int GetBlockCount() => GetAll().Length;

    /// <summary>
    /// 部首序号（从 0 起）。
    /// </summary>
    public int GetBlockIndex() => index;

    /// <summary>
    /// 排序键：部首的笔画数。
    /// </summary>
    public int GetSortKey() => ResourceLoader.GetStrokeCount(radical.Value());

    /// <summary>
    /// 部首字，后接以“｜”分隔的普通话读音（带调号与不带调号）。
    /// </summary>
    public string GetText()
    {
        StringBuilder text = new StringBuilder(radical.ToString());
        CharacterInfo info = ResourceLoader.LoadCodePointData(radical.Value());
        if (info != null && info.MandarinReadings() != null)
            foreach (NameEntry alias in info.MandarinReadings())
                text.Append('｜').Append(alias.Name()).Append('｜').Append(alias.GetSpelling());
        return text.ToString();
    }

    /// <summary>
    /// 部首号（康熙部首序，从 1 起）。
    /// </summary>
    public string GetMarker() => (index + 1).ToString();

    /// <summary>
    /// 字块下方的说明：部首号。
    /// </summary>
    public override string GetDescription() => GetMarker();
}
