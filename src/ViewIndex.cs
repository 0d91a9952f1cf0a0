#region Imports

using System.Collections;

#endregion Imports

/// <summary>
/// 列表的行来源：由列表的模型对象求出依次显示的各行（例如树把展开的子节点插在父节点之后）。
/// </summary>
internal interface ViewIndex
{
    /// <summary>
    /// 求出依次显示的各行。
    /// </summary>
    /// <param name="models">列表的模型对象。</param>
    /// <returns>各行的模型对象。</returns>
    IList GetRows(IList models);
}
