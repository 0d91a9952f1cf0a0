/// <summary>
/// 词语查找的选项：是否带简繁异体（下界）与旁系异体（上界），子项个数的下限与上限（0 为不限），
/// 是否要求首字、末字相符。
/// </summary>
public sealed class RouteOptions
{
    private byte minCount;
    private byte maxCount;
    private bool lowerBound;
    private bool upperBound;
    private bool head;
    private bool tail;

    public bool UsesLowerBound() => lowerBound;

    public bool UsesUpperBound() => upperBound;

    public byte GetMinCount() => minCount;

    public byte GetMaxCount() => maxCount;

    public bool RequiresHead() => head;

    public bool RequiresTail() => tail;

    public void SetMinCount(byte value) => minCount = value;

    public void SetMaxCount(byte value) => maxCount = value;

    public void SetUsesLowerBound(bool value) => lowerBound = value;

    public void SetUsesUpperBound(bool value) => upperBound = value;

    public void SetRequiresHead(bool value) => head = value;

    public void SetRequiresTail(bool value) => tail = value;
}
