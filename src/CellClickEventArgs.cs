#region Imports

using System.ComponentModel;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 单击单元格、开始编辑它之前的事件数据；设置 Cancel 则不编辑。
/// </summary>
public sealed class CellClickEventArgs : CancelEventArgs
{
    private readonly CharacterColumnHeader column;
    private readonly ListViewItem item;

    /// <summary>
    /// 建立单击一个单元格的事件数据。
    /// </summary>
    /// <param name="item">单元格所在的行。</param>
    /// <param name="column">单元格所在的列。</param>
    /// <param name="cancel">列不可编辑时为 true。</param>
    public CellClickEventArgs(ListViewItem item, CharacterColumnHeader column, bool cancel) : base(cancel)
    {
        this.item = item;
        this.column = column;
    }

    /// <summary>
    /// 单元格所在的列。
    /// </summary>
    public CharacterColumnHeader GetColumn() => column;

    /// <summary>
    /// 单元格所在的行。
    /// </summary>
    public ListViewItem GetItem() => item;

    /// <summary>
    /// 这一行的模型对象。
    /// </summary>
    public object GetRowObject() => (item as ListEntry)?.GetRowObject();
}

/// <summary>
/// 单元格中被点中的部分。
/// </summary>
public enum CellPart
{
    /// <summary>文字。</summary>
    Text,

    /// <summary>复选框。</summary>
    CheckBox,

    /// <summary>树节点的展开标记。</summary>
    Expander,
}

/// <summary>
/// 单元格的点中测试结果。
/// </summary>
public sealed class CellHitInfo
{
    /// <summary>
    /// 被点中的部分。
    /// </summary>
    public CellPart Cell { get; set; }
}
