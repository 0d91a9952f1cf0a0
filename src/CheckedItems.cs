#region Imports

using System.Collections;

#endregion Imports

/// <summary>
/// 整张列表的筛选器：由全部模型对象求出要显示的对象。
/// </summary>
public interface CheckedItems
{
    /// <summary>
    /// 求出要显示的对象。
    /// </summary>
    /// <param name="models">全部模型对象。</param>
    /// <returns>要显示的对象。</returns>
    IEnumerable Filter(IEnumerable models);
}
