/*
 * Draws a column cell as a check box that shows the row's check state, and reports a hit on that
 * box as a check-box hit. When printing, it draws a centered image from the list view's check
 * image list instead of the themed check box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class CheckStateRenderer : CellRendererBase
{
    public CheckStateRenderer()
    {
    }

    public override void DrawCell(Graphics graphics, Rectangle rect)
    {
        DrawBackground(graphics, rect);
        // With no current column there is no check state to read, so only the background is drawn.
        if (CurrentColumn == null)
        {
            return;
        }
        rect = GetContentBounds(rect);
        CheckState state = CurrentColumn.GetCheckState(CurrentRowObject);
        if (IsPrinting)
        {
            // "Checked" is the starting key, so it is used for every state other than Unchecked
            // and Indeterminate.
            string key = "Checked";
            if (state == CheckState.Unchecked)
            {
                key = "Unchecked";
            }
            if (state == CheckState.Indeterminate)
            {
                key = "Indefinite";
            }
            DrawCenteredImage(graphics, rect, CurrentListView.CheckImages.Images[key]);
            return;
        }
        // CheckBoxRect also places the box for GetEditRectangle and HitTestCell, so drawing,
        // editing and hit testing all use the same box position.
        rect = CheckBoxRect(graphics, rect);
        CheckBoxRenderer.DrawCheckBox(graphics, rect.Location, ToCheckBoxState(state));
    }

    protected override Rectangle GetEditRectangle(Graphics graphics, Rectangle rect, ListEntry entry, int width, Size size) => CheckBoxRect(graphics, rect, size);

    protected override void HitTestCell(Graphics graphics, CellHitInfo hit, int x, int y)
    {
        if (CheckBoxRect(graphics, CurrentCellBounds).Contains(x, y))
        {
            hit.Cell = CellPart.CheckBox;
        }
    }
}
