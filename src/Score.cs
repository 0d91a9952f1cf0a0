/// <summary>
/// 模糊查找中一个候选词的得分。
/// </summary>
internal struct Score
{
    /// <summary>再次找到同一个候选时加的分。</summary>
    private const int BoostValue = 10;

    private readonly int value;

    public Score(int value)
    {
        this.value = value;
    }

    public int GetValue() => value;

    /// <summary>
    /// 再次找到时提高得分。
    /// </summary>
    public Score Boost() => new Score(value + BoostValue);

    public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
