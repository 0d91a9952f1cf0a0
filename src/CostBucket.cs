#region Imports

using System.Globalization;

#endregion Imports

/// <summary>
/// 一个键的记录：位置（词库中为词的序号，索引中为倒排表在数据中的偏移）与累计的代价（词频、重码计数）。
/// </summary>
internal sealed class CostBucket
{
    private int offset;
    private int cost;

    public CostBucket(int offset)
    {
        this.offset = offset;
    }

    /// <summary>
    /// 位置：词的序号（从 1 起，0 为尚未编入索引），或倒排表的偏移。
    /// </summary>
    public int GetOffset() => offset;

    internal void SetOffset(int value) => offset = value;

    /// <summary>
    /// 累计的代价。
    /// </summary>
    public int GetCost() => cost;

    /// <summary>
    /// 加上一份代价。
    /// </summary>
    public void Add(int value) => cost += value;

    /// <summary>
    /// 结果中显示的标注：代价（词频）。
    /// </summary>
    public string ToLabel() => cost.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// 记录存在并已编入索引。
    /// </summary>
    public static bool IsUsable(CostBucket bucket) => bucket != null && bucket.offset > 0;
}
