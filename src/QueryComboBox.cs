#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 带查询历史的组合框：每次查询后记下输入的文字，可从下拉列表中再选。
/// </summary>
internal sealed class QueryComboBox : ComboBox
{
    /// <summary>
    /// 把当前文字放到历史的最前面（已有的移到最前），空文字不记。
    /// </summary>
    public void SaveHistory()
    {
        string text = this.Text;
        if (text.Length == 0)
        {
            return;
        }
        this.Items.Remove(text);
        this.Items.Insert(0, text);
        this.Text = text;
    }
}
