#region Imports

using System.Diagnostics;

#endregion Imports

#region GlyphListView

/// <summary>
/// ListView for glyph list.
/// </summary>
internal partial class CheckedGroupView : CheckedListViewBase
{
    public override void AssertNoPendingItems(CheckedItems value) { Debug.Assert(value == null, StringTable.Get(1483892291)); }

    protected virtual void InitializeHandle()
    {
        SetItemSource(GetItemSourceFactory() == null ?
            new DefaultItemSource(this) :
            GetItemSourceFactory()(this));
        Trace.Assert(GetItemSource() != null);
        SetVirtualSource((ViewIndex)GetItemSource());
    }
}

#endregion
