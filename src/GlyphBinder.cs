#region Imports

using System;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 把查字窗体的结果列表与计数框、视图按钮、显示选项按钮连在一起。
/// </summary>
internal sealed class GlyphBinder
{
    private readonly ResultListView list;
    private TextBox counter;

    /// <summary>
    /// 为结果列表建立视图菜单（字块、列表）与显示选项菜单（分组、标签换行）。
    /// </summary>
    /// <param name="list">结果列表。</param>
    /// <param name="viewButton">视图按钮。</param>
    /// <param name="optionButton">显示选项按钮。</param>
    public GlyphBinder(ResultListView list, ToolStripDropDownButton viewButton, ToolStripDropDownButton optionButton)
    {
        this.list = list;
        AddItem(viewButton, "字块", () => list.GetView() == View.Tile, () => list.SetView(View.Tile));
        AddItem(viewButton, "列表", () => list.GetView() == View.List, () => list.SetView(View.List));
        AddItem(optionButton, "分组显示", () => list.ShowGroups, () => list.SetShowGroups(!list.ShowGroups));
        AddItem(optionButton, "标签换行", () => list.LabelWrap, () => list.SetLabelWrap(!list.LabelWrap));
        list.ItemsChanged += (sender, e) => ShowCount();
    }

    private static void AddItem(ToolStripDropDownButton button, string text, Func<bool> isChecked, Action action)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(text);
        item.Click += (sender, e) => action();
        button.DropDownItems.Add(item);
        button.DropDownOpening += (sender, e) => item.Checked = isChecked();
    }

    /// <summary>
    /// 以文本框显示列表的行数。AttachCounter 是它的别名。
    /// </summary>
    public void Attach(TextBox value)
    {
        counter = value;
        ShowCount();
    }

    public void AttachCounter(TextBox value) => Attach(value);

    private void ShowCount()
    {
        if (counter != null) counter.Text = list.GetItemCount().ToString();
    }
}
