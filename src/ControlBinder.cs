#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 把设置值放到控件上的常用操作。
/// </summary>
internal static class ControlBinder
{
    /// <summary>
    /// 用位图作窗体的图标。
    /// </summary>
    public static void SetIcon(Form form, Bitmap image)
    {
        form.Icon = Icon.FromHandle(image.GetHicon());
    }

    /// <summary>
    /// 选中组合框的某一项；序号超出范围时不变。
    /// </summary>
    public static void SelectIndex(ComboBox comboBox, int index)
    {
        if (index >= 0 && index < comboBox.Items.Count)
        {
            comboBox.SelectedIndex = index;
        }
    }

    public static void SetSelectedIndex(ComboBox comboBox, int index) => SelectIndex(comboBox, index);

    /// <summary>
    /// 选中组合框中文字相同的一项；没有时把文字放进编辑框。
    /// </summary>
    public static void SelectText(ComboBox comboBox, string text)
    {
        int index = comboBox.FindStringExact(text);
        if (index >= 0)
        {
            comboBox.SelectedIndex = index;
        }
        else
        {
            comboBox.Text = text;
        }
    }

    /// <summary>
    /// 设置数值框的值，限制在最小值与最大值之间。
    /// </summary>
    public static void SetValue(NumericUpDown upDown, int value)
    {
        upDown.Value = Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, value));
    }

    /// <summary>
    /// 把数值框的值增减若干，限制在最小值与最大值之间。
    /// </summary>
    public static void StepValue(NumericUpDown upDown, int step)
    {
        upDown.Value = Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, upDown.Value + step));
    }

    /// <summary>
    /// 按保存的位置与大小放置窗体；没有保存的值（空矩形）时不变。
    /// </summary>
    public static void AssignForm(Form form, Rectangle bounds)
    {
        if (bounds.IsEmpty)
        {
            return;
        }
        form.StartPosition = FormStartPosition.Manual;
        form.Bounds = bounds;
    }

    /// <summary>
    /// 点击菜单项后先关闭它所在的下拉菜单，再执行命令（命令可能打开对话框）。
    /// </summary>
    public static void HandleItemClick(ToolStripItem item)
    {
        ToolStripDropDown dropDown = item.Owner as ToolStripDropDown;
        if (dropDown != null)
        {
            dropDown.Close(ToolStripDropDownCloseReason.ItemClicked);
        }
    }
}
