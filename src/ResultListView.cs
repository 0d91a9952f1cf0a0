#region Imports

using System.Collections.Generic;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 查字窗体的结果列表：每行一个 DataItem，平铺显示它的字块；可按窗体给的次序、码位次序或 Unicode 分区排列。
/// </summary>
internal class ResultListView : CharacterListView
{
    /// <summary>
    /// 汉字的次序：按码位。
    /// </summary>
    public static class CharacterOrder
    {
        /// <summary>
        /// 比较两个码位。
        /// </summary>
        public static int Compare(int x, int y) => x.CompareTo(y);
    }

    /// <summary>
    /// 按码位比较两行。
    /// </summary>
    public sealed class CodeComparer : IComparer<ListEntry>
    {
        public int Compare(ListEntry x, ListEntry y) => CharacterOrder.Compare(((DataItem)x.GetData()).GetCode(), ((DataItem)y.GetData()).GetCode());
    }

    private readonly CharacterColumnHeader column = new CharacterColumnHeader { Width = 64 };
    private IComparer<ListEntry> formComparer;

    /// <summary>
    /// 建立结果列表，它的一列显示汉字。
    /// </summary>
    public ResultListView()
    {
        column.SetTextProvider(row => char.ConvertFromUtf32(((DataItem)row).GetCodePoint()));
        AllColumns.Add(column);
        Columns.Add(column);
    }

    /// <summary>
    /// 显示汉字的列。
    /// </summary>
    public CharacterColumnHeader GetColumnHeader() => column;

    /// <summary>
    /// 设置窗体的排列次序。
    /// </summary>
    public new void SetComparer(IComparer<ListEntry> value)
    {
        formComparer = value;
        base.SetComparer(value);
    }

    /// <summary>
    /// 设置排列方式：0 为窗体的次序，1 为码位次序，2 为按 Unicode 分区分组。
    /// </summary>
    public void SetSortMode(int mode)
    {
        if (mode == 2)
        {
            column.SetGroupKeySelector(row => UnihanBlocks.GetBlock(((DataItem)row).GetCode()));
            column.SetGroupNameProvider(key => UnihanBlocks.GetBlockName((Dict.UnihanBlock)key));
            ShowGroups = true;
        }
        else column.SetGroupKeySelector(null);
        base.SetComparer(mode == 0 ? formComparer : new CodeComparer());
    }

    /// <summary>
    /// 设置程序上下文；没有字块画法时按它的字体设置建立一个。SetContext 是它的别名。
    /// </summary>
    public void SetHost(BlockContext value)
    {
        if (GetProvider() == null) SetProvider(new TileItemPainter(value.GetFontSettings()));
    }

    public void SetContext(BlockContext value) => SetHost(value);

    /// <summary>
    /// 清空列表。
    /// </summary>
    public void ClearItems() => SetItems(null);

    /// <summary>
    /// 清空列表并释放字块画法的缓存。
    /// </summary>
    public void ReleaseItems()
    {
        ClearItems();
        (GetProvider() as TileItemPainter)?.ResetBadges();
    }

    /// <summary>
    /// 按当前的次序与分组重排各行。
    /// </summary>
    public void Rebuild() => BuildList();

    /// <summary>
    /// 字体设置改变后重画字块。
    /// </summary>
    public void RefreshItems()
    {
        (GetProvider() as TileItemPainter)?.ResetBadges();
        Invalidate();
    }

    /// <summary>
    /// 设置标签是否换行。
    /// </summary>
    public void SetLabelWrap(bool value) => LabelWrap = value;

    /// <summary>
    /// 把焦点交给列表；没有焦点行时选中第一行。
    /// </summary>
    public void FocusContent()
    {
        Focus();
        if (FocusedItem == null && GetItemCount() > 0) SetSelectedIndex(0);
    }

    /// <summary>
    /// 选中焦点行的下一行（到末尾后回到第一行）并滚动到它。
    /// </summary>
    public void Next()
    {
        if (GetItemCount() == 0) return;
        int index = (ListViewSelection.GetFocusedIndex(this) + 1) % GetItemCount();
        Focus();
        SetSelectedIndex(index);
        EnsureVisible(index);
    }
}
