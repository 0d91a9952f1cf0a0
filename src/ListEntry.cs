#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 列表中的一行：带着它所显示的模型对象的 ListViewItem。
/// </summary>
public class ListEntry : ListViewItem
{
    private readonly object rowObject;

    /// <summary>
    /// 建立显示模型对象的一行。
    /// </summary>
    /// <param name="rowObject">模型对象。</param>
    public ListEntry(object rowObject) => this.rowObject = rowObject;

    /// <summary>
    /// 取得这一行的模型对象。GetItem 与 GetData 是它的别名。
    /// </summary>
    public object GetRowObject() => rowObject;

    public object GetItem() => GetRowObject();

    public object GetData() => GetRowObject();
}

/// <summary>
/// 一行中的一个单元格。
/// </summary>
internal sealed class ChangeContext : ListViewItem.ListViewSubItem
{
}
