/*
 * A list view whose item source comes from a factory when one is set, otherwise from a
 * DefaultItemSource built on this view; that source also serves as the virtual source, and debug
 * builds reject any non-null list filter.
 */
#region Imports

using System.Diagnostics;

#endregion Imports

#region CheckedGroupView

/// <summary>
/// ListView for glyph list.
/// </summary>
internal partial class CheckedGroupView : CheckedListViewBase
{
    public override void SetListFilter(CheckedItems value) { Debug.Assert(value == null, StringTable.Get(1483892291)); }

    protected virtual void InitializeItemSource()
    {
        // The factory is called with this view; the assert below catches a factory that returns
        // null.
        SetItemSource(GetItemSourceFactory() == null ?
            new DefaultItemSource(this) :
            GetItemSourceFactory()(this));
        Trace.Assert(GetItemSource() != null);
        SetVirtualSource(GetItemSource());
    }
}

#endregion
