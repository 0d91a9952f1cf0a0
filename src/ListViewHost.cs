/*
 * Gives subclasses the view's list change dispatcher, asserting in debug builds that it has been
 * set.
 */
#region Imports

using System.Diagnostics;

#endregion Imports

#region ListViewHost

/// <summary>
/// 持有列表变更分发器的 ListView.
/// </summary>
internal sealed partial class ListViewHost : CharacterListView
{
    protected ListChangeDispatcher GetDispatcher() {
        Debug.Assert(dispatcher != null, StringTable.Get(1483896455));
        return dispatcher;
    }
}

#endregion
