#region Imports

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

#endregion Imports

/// <summary>
/// 单元格画法的基类：记下正在画的列表、列、行对象与范围，画背景，算出复选框的位置。
/// </summary>
internal abstract class CellRendererBase : ItemRendererBase
{
    /// <summary>
    /// 正在画的列。
    /// </summary>
    protected CharacterColumnHeader CurrentColumn { get; private set; }

    /// <summary>
    /// 正在画的行的模型对象。
    /// </summary>
    protected object CurrentRowObject { get; private set; }

    /// <summary>
    /// 正在画的单元格范围。
    /// </summary>
    protected Rectangle CurrentCellBounds { get; private set; }

    /// <summary>
    /// 正在画的列表（提供复选框图像）。
    /// </summary>
    protected CharacterListView CurrentListView { get; private set; }

    /// <summary>
    /// 是否画到打印机上（此时用图像代替主题画法）。
    /// </summary>
    protected bool IsPrinting { get; set; }

    private bool selected;

    /// <summary>
    /// 画一个单元格。
    /// </summary>
    public abstract void DrawCell(Graphics graphics, Rectangle rect);

    public override bool DrawSubItem(DrawListViewSubItemEventArgs e, Graphics graphics, Rectangle rect, object source)
    {
        CurrentListView = e.Item.ListView as CharacterListView;
        CurrentColumn = CurrentListView?.Columns[e.ColumnIndex] as CharacterColumnHeader;
        CurrentRowObject = source;
        CurrentCellBounds = rect;
        selected = e.Item.Selected;
        DrawCell(graphics, rect);
        return true;
    }

    /// <summary>
    /// 测试一个点落在单元格的哪一部分。
    /// </summary>
    public void HitTest(Graphics graphics, CellHitInfo hit, CharacterColumnHeader column, Rectangle rect, int x, int y)
    {
        CurrentColumn = column;
        CurrentCellBounds = rect;
        hit.Cell = CellPart.Text;
        HitTestCell(graphics, hit, x, y);
    }

    /// <summary>
    /// 画单元格背景（选中的行用高亮色）。
    /// </summary>
    protected void DrawBackground(Graphics graphics, Rectangle rect) => graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, rect);

    /// <summary>
    /// 去掉列的留白后的内容范围。
    /// </summary>
    protected Rectangle GetContentBounds(Rectangle rect) => CurrentColumn == null ? rect : CurrentColumn.GetContentBounds(rect);

    /// <summary>
    /// 把图像画在范围的中央。
    /// </summary>
    protected void DrawCenteredImage(Graphics graphics, Rectangle rect, Image image)
    {
        if (image == null) return;
        graphics.DrawImage(image, rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
    }

    /// <summary>
    /// 复选框在范围中的位置（水平、垂直居中）。
    /// </summary>
    protected Rectangle CheckBoxRect(Graphics graphics, Rectangle rect) => CheckBoxRect(graphics, rect, CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.CheckedNormal));

    protected Rectangle CheckBoxRect(Graphics graphics, Rectangle rect, Size size)
        => new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);

    /// <summary>
    /// 勾选状态对应的复选框画法。
    /// </summary>
    protected static CheckBoxState ToCheckBoxState(CheckState state)
    {
        if (state == CheckState.Checked) return CheckBoxState.CheckedNormal;
        if (state == CheckState.Indeterminate) return CheckBoxState.MixedNormal;
        return CheckBoxState.UncheckedNormal;
    }

    /// <summary>
    /// 编辑单元格时编辑框的位置。
    /// </summary>
    protected virtual Rectangle GetEditRectangle(Graphics graphics, Rectangle rect, ListEntry entry, int width, Size size) => rect;

    /// <summary>
    /// 测试一个点落在单元格的哪一部分。
    /// </summary>
    protected virtual void HitTestCell(Graphics graphics, CellHitInfo hit, int x, int y)
    {
    }
}
