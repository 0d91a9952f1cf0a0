/// <summary>
/// 结果列表中的一行：一个汉字的码位与它的说明。
/// </summary>
public class DataItem
{
    private int codePoint;

    /// <summary>
    /// 取得码位。CodePoint 与 GetCode 是它的别名。
    /// </summary>
    public int GetCodePoint() => codePoint;

    public int CodePoint => GetCodePoint();

    public int GetCode() => GetCodePoint();

    /// <summary>
    /// 设置码位。
    /// </summary>
    public void SetCodePoint(int value) => codePoint = value;

    /// <summary>
    /// 取得显示在字块下方的说明：码位的十六进制写法。
    /// </summary>
    public virtual string GetDescription() => GetCodePoint().ToString("X4");
}
