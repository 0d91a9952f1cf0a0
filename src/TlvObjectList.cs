#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 一个对象写出的状态项列表。
/// </summary>
internal sealed class TlvObjectList : List<StateItem>
{
    /// <summary>
    /// 让对象把自己的状态写进新列表。
    /// </summary>
    public TlvObjectList(IStateSource source)
    {
        source.SaveState(this);
    }
}
