/// <summary>
/// 列表的上下文：持有一个值。
/// </summary>
public abstract class ListContext
{
    /// <summary>
    /// 取得上下文的值。
    /// </summary>
    /// <returns>值，可为 null。</returns>
    public abstract object GetValue();
}
