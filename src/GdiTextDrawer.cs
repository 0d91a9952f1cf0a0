#region Imports

using System.Drawing;
using System.Drawing.Text;

#endregion Imports

/// <summary>
/// 用字体句柄输出文字，像 GDI 的 TextOut：文字格先填背景色，再以文字颜色画出。
/// 画好的一层交给 NativeGdi 保管，按颜色键复制时从这一层取像素。
/// </summary>
internal static class GdiTextDrawer
{
    /// <summary>
    /// 在画布的 point 处输出文字。
    /// </summary>
    /// <param name="graphics">画布。</param>
    /// <param name="font">字体句柄。</param>
    /// <param name="text">文字。</param>
    /// <param name="foreColor">文字颜色。</param>
    /// <param name="backColor">文字格的背景色。</param>
    /// <param name="point">文字格左上角。</param>
    public static void TextOut(Graphics graphics, FontHandle font, string text, Color foreColor, Color backColor, Point point)
    {
        Rectangle bounds = Rectangle.Ceiling(graphics.VisibleClipBounds);
        var layer = new Bitmap(bounds.Right, bounds.Bottom);
        using (Graphics g = Graphics.FromImage(layer))
        using (var brush = new SolidBrush(foreColor))
        using (var back = new SolidBrush(backColor))
        {
            g.TextRenderingHint = font.IsAntialias() ? TextRenderingHint.AntiAliasGridFit : TextRenderingHint.SingleBitPerPixelGridFit;
            Size size = Size.Ceiling(g.MeasureString(text, font.GetFont(), PointF.Empty, StringFormat.GenericTypographic));
            g.FillRectangle(back, new Rectangle(point, size));
            g.DrawString(text, font.GetFont(), brush, point, StringFormat.GenericTypographic);
        }
        graphics.DrawImageUnscaled(layer, 0, 0);
        var hdc = graphics.GetHdc();
        graphics.ReleaseHdc(hdc);
        NativeGdi.Keep(hdc, layer);
    }
}
