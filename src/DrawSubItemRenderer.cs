/*
 * Hands list-view sub-item drawing to a supplied delegate and returns its result, or falls back to
 * the base renderer when none is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[ToolboxItem(false)]
internal sealed class DrawSubItemRenderer : ItemRendererBase
{
    public DrawSubItemHandler handler;

    public DrawSubItemRenderer(DrawSubItemHandler painter) => handler = painter;

    public override bool DrawSubItem(DrawListViewSubItemEventArgs args, Graphics graphics, Rectangle rect, object source)
    {
        // The field is public, so it can also become null after construction.
        if (handler == null) return base.DrawSubItem(args, graphics, rect, source);
        return handler.Invoke(args, graphics, rect, source);
    }
}
