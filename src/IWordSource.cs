/// <summary>
/// 一组码点：判断码点是否属于它。
/// </summary>
public interface IWordSource
{
    /// <summary>
    /// 判断码点是否属于这一组。
    /// </summary>
    bool Covers(int code);
}
