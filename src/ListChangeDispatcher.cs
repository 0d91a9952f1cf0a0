/*
 * Routes a data source's list change notifications to one handler per change kind, then writes the
 * change kind, the view's item count after handling and the elapsed milliseconds to the debug
 * output.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Diagnostics;

#endregion Imports

/// <summary>
/// 分发数据源的列表变更事件。
/// </summary>
internal partial class ListChangeDispatcher : IDisposable
{
    protected virtual void HandleListChanged(Object sender, ListChangedEventArgs e) {
        Debug.Assert(sender == GetDataSource());
        // While the view is frozen the change is dropped entirely, so no handler runs and nothing
        // is logged.
        if (GetListView().IsFrozen()) return;

        var sw = Stopwatch.StartNew();
        switch (e.ListChangedType) {
            case ListChangedType.Reset:
                OnReset(e);
                break;
            case ListChangedType.ItemChanged:
                OnItemChanged(e);
                break;
            case ListChangedType.ItemAdded:
                OnItemAdded(e);
                break;
            case ListChangedType.ItemDeleted:
                OnItemDeleted(e);
                break;
            case ListChangedType.ItemMoved:
                OnItemMoved(e);
                break;
            // All three property descriptor change kinds share one handler; any other change kind
            // runs no handler but is still timed and logged.
            case ListChangedType.PropertyDescriptorAdded:
            case ListChangedType.PropertyDescriptorDeleted:
            case ListChangedType.PropertyDescriptorChanged:
                OnPropertyDescriptorChanged(e);
                break;
        }
        sw.Stop();
        Debug.WriteLine(string.Format(StringTable.Get(1483892537),
            e.ListChangedType,
            GetListView().GetItemCount(),
            sw.ElapsedMilliseconds));
    }
}
