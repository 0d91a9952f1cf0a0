#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 能把自己的状态写成状态项的对象。
/// </summary>
internal interface IStateSource
{
    /// <summary>
    /// 把状态写进列表。
    /// </summary>
    void SaveState(IList<StateItem> items);
}
