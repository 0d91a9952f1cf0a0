using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class CheckBoxRenderer2 : TreeListViewCheckboxItem
{
    public CheckBoxRenderer2()
    {
    }

    public override void DrawCell(Graphics graphics, Rectangle rect)
    {
        DrawBackground(graphics, rect);
        if (CurrentRenderer == null)
        {
            return;
        }
        rect = GetContentBounds(rect);
        CheckState state = CurrentRenderer.GetCheckedLevel(CurrentContainer);
        if (ChmIndexImage)
        {
            string key = "Checked";
            if (state == CheckState.Unchecked)
            {
                key = "Unchecked";
            }
            if (state == CheckState.Indeterminate)
            {
                key = "Indefinite";
            }
            DrawCheckBoxBackdrop(graphics, rect, CurrentImageList.ImageList.Images[key]);
            return;
        }
        rect = CheckBoxRect(graphics, rect);
        CheckBoxRenderer.DrawCheckBox(graphics, rect.Location, ToCheckBoxState(state));
    }

    protected override Rectangle DrawImage(Graphics graphics, Rectangle rect, ListEntry element, int width, Size size) => CheckBoxRect(graphics, rect, size);

    protected override void CheckerPressed(Graphics graphics, CellHitInfo e, int x, int y)
    {
        if (CheckBoxRect(graphics, CurrentContentRect).Contains(x, y))
        {
            e.Cell = CellPart.CheckBox;
        }
    }
}
