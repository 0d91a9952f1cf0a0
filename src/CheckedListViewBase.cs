/*
 * A list view base that syncs check states to a given list, sets the virtual row count by writing
 * ListView's private size field through reflection, and attaches groups after clearing the
 * existing ones.
 */
#region Imports

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 支持正确勾选状态的 ListView。
/// </summary>
internal partial class CheckedListViewBase : CharacterListView
{
    public override void SetCheckedItems(IList checkedItems) {
        if (!CanCheck()) return;
        // Virtual lists go straight to the base implementation.
        if (GetVirtualSource() != null) {
            base.SetCheckedItems(checkedItems);
            return;
        }
        var stopwatch = Stopwatch.StartNew();
        // The hashtable gives quick membership tests. Example: asking for {A,B} while A and C are
        // checked unchecks C, then sets A and B checked.
        var list = new Hashtable(GetItemCount());
        if (checkedItems != null)
        {
            foreach (var item in checkedItems) list[item] = true;
        }
        BeginUpdate();
        // Keys are copied to an array first, because SetItemCheckState changes check states while
        // the collection would otherwise be enumerated.
        var keys = new object[GetCheckStates().Count];
        GetCheckStates().Keys.CopyTo(keys, 0);
        foreach (var key in keys) if (!list.Contains(key)) SetItemCheckState(key, CheckState.Unchecked);
        foreach (var key in list.Keys) SetItemCheckState(key, CheckState.Checked);
        EndUpdate();
        Debug.WriteLine(string.Format(StringTable.Get(1483892006)
            , stopwatch.ElapsedMilliseconds
            , stopwatch.ElapsedTicks
            , GetItemCount()));
    }

    /// <summary>
    /// 设置虚拟列表的行数，不滚动列表。
    /// </summary>
    /// <param name="value">行数。</param>
    protected virtual void SetVirtualItemCount(int value) {
        if (value == GetVirtualItemCount() || value < 0) return;
        if (virtualListSizeField == null) {
            virtualListSizeField = typeof(ListView).GetField(StringTable.Get(1483892468), BindingFlags.Instance | BindingFlags.NonPublic);
            Debug.Assert(virtualListSizeField != null);
        }
        // The field is written directly rather than through the public setter; the native control
        // is updated separately, only once its handle exists and outside the designer.
        virtualListSizeField.SetValue(this, value);
        if (IsHandleCreated && !DesignMode)
            ListViewHelper.SetVirtualItemCount(this, value);
    }

    protected override void AttachItems(IEnumerable<GroupMember> groups) {
        ListViewHelper.ClearGroups(this);
        ResetGroups();
        foreach (var group in groups) {
            // Each group must arrive with no attached items and a positive count; these checks run
            // only in debug builds.
            Debug.Assert(group.GetItems().Count == 0, StringTable.Get(1483892430));
            Debug.Assert(group.GetCount() > 0, StringTable.Get(1483892368));
            group.AttachTo(this);
        }
    }
}
