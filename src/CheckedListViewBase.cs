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
        if (GetVirtualSource() != null) {
            base.SetCheckedItems(checkedItems);
            return;
        }
        var stopwatch = Stopwatch.StartNew();
        var list = new Hashtable(GetItemCount());
        if (checkedItems != null)
        {
            foreach (var item in checkedItems) list[item] = true;
        }
        BeginUpdate();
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
    /// 设置列表项间距。
    /// </summary>
    /// <param name="value">间距。</param>
    protected virtual void SetItemSpacing(int value) {
        if (value == GetItemSpacing() || value < 0) return;
        if (spacingField == null) {
            spacingField = typeof(ListView).GetField(StringTable.Get(1483892468), BindingFlags.Instance | BindingFlags.NonPublic);
            Debug.Assert(spacingField != null);
        }
        spacingField.SetValue(this, value);
        if (IsHandleCreated && !DesignMode)
            ListViewHelper.Apply(this, value);
    }

    protected override void AttachItems(IEnumerable<GroupMember> sortList) {
        ListViewHelper.Apply(this);
        ResetGroups();
        foreach (var group in sortList) {
            Debug.Assert(group.GetItems().Count == 0, StringTable.Get(1483892430));
            Debug.Assert((group.GetKey() > 0), StringTable.Get(1483892368));
            group.AttachTo(this);
        }
    }
}
