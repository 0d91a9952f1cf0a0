#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// ListView 的分组与虚拟行数。
/// </summary>
internal static class ListViewHelper
{
    /// <summary>
    /// 清除全部分组。
    /// </summary>
    public static void ClearGroups(ListView listView) => listView.Groups.Clear();

    /// <summary>
    /// 设置虚拟列表的行数。
    /// </summary>
    public static void SetVirtualItemCount(ListView listView, int count) => listView.VirtualListSize = count;
}

/// <summary>
/// ListView 的选中与焦点位置。
/// </summary>
internal static class ListViewSelection
{
    /// <summary>
    /// 列表第一个选中的模型对象。
    /// </summary>
    public static object GetSelectedObject(CharacterListView listView) => listView.GetSelectedObject();

    /// <summary>
    /// 焦点所在的行号，没有时为 -1。
    /// </summary>
    public static int GetFocusedIndex(ListView listView) => listView.FocusedItem == null ? -1 : listView.FocusedItem.Index;

    /// <summary>
    /// 第一个选中的行号，没有时为 -1。
    /// </summary>
    public static int GetSelectedIndex(ListView listView) => listView.SelectedIndices.Count == 0 ? -1 : listView.SelectedIndices[0];

    /// <summary>
    /// 最后一个选中的行号，没有时为 -1。
    /// </summary>
    public static int GetLastSelectedIndex(ListView listView) => listView.SelectedIndices.Count == 0 ? -1 : listView.SelectedIndices[listView.SelectedIndices.Count - 1];
}
