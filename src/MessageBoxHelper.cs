#region Imports

using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 消息框与菜单、字体的常用操作。
/// </summary>
internal static class MessageBoxHelper
{
    /// <summary>
    /// 显示错误消息。
    /// </summary>
    public static void ShowError(string message)
    {
        MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// 显示警告消息。Warning 是它的别名。
    /// </summary>
    public static void ShowWarning(string message)
    {
        MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public static void Warning(string message) => ShowWarning(message);

    /// <summary>
    /// 显示提示消息。
    /// </summary>
    public static void ShowMessage(string message)
    {
        MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    /// <summary>
    /// 询问用户，回答“是”时为 true。Confirm 是它的别名。
    /// </summary>
    public static bool Ask(string question)
    {
        return MessageBox.Show(question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    public static bool Confirm(string question) => Ask(question);

    /// <summary>
    /// 关闭窗体（在当前事件处理完后关闭，加载时出错也可调用）。
    /// </summary>
    public static void CloseForm(Form form)
    {
        form.BeginInvoke(new MethodInvoker(form.Close));
    }

    /// <summary>
    /// 取得同一字体的另一字号。
    /// </summary>
    public static Font ScaleFont(Font font, float size)
    {
        return new Font(font.FontFamily, size, font.Style, GraphicsUnit.Point);
    }

    /// <summary>
    /// 移除并释放全部菜单项。
    /// </summary>
    public static void ClearItems(ToolStripItemCollection items)
    {
        TrimItems(items, 0);
    }

    /// <summary>
    /// 只保留前若干个菜单项，其余的移除并释放。
    /// </summary>
    public static void TrimItems(ToolStripItemCollection items, int keep)
    {
        while (items.Count > keep)
        {
            ToolStripItem item = items[items.Count - 1];
            items.RemoveAt(items.Count - 1);
            item.Dispose();
        }
    }

    /// <summary>
    /// 用已安装的字体名填充组合框，并选中给定的字体。
    /// </summary>
    /// <param name="comboBox">组合框。</param>
    /// <param name="selected">要选中的字体名。</param>
    /// <param name="withBlank">是否在最前面加一个空项。</param>
    public static void FillFontNames(ComboBox comboBox, string selected, bool withBlank)
    {
        comboBox.BeginUpdate();
        comboBox.Items.Clear();
        if (withBlank)
        {
            comboBox.Items.Add(string.Empty);
        }
        using (var fonts = new InstalledFontCollection())
        {
            foreach (FontFamily family in fonts.Families)
            {
                comboBox.Items.Add(family.Name);
            }
        }
        comboBox.EndUpdate();
        int index = comboBox.FindStringExact(selected);
        if (index >= 0)
        {
            comboBox.SelectedIndex = index;
        }
    }
}
