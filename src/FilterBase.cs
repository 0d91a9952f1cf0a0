/// <summary>
/// 模型对象的筛选条件：列表只显示它接受的对象。
/// </summary>
internal interface FilterBase
{
    /// <summary>
    /// 判断对象是否显示。
    /// </summary>
    /// <param name="item">模型对象。</param>
    /// <returns>接受时为 true。</returns>
    bool Accepts(object item);
}
