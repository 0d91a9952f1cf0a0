/// <summary>
/// 按码位判断的命名筛选条件（词典包的筛选器；字块画法用它标出符合条件的字）。
/// </summary>
/// <typeparam name="T">判断的结果。</typeparam>
internal interface ItemFilter<T>
{
    /// <summary>
    /// 筛选条件的名称。
    /// </summary>
    string GetName();

    /// <summary>
    /// 判断一个码位。
    /// </summary>
    /// <param name="codePoint">码位。</param>
    T Evaluate(int codePoint);
}
