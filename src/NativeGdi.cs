#region Imports

using System;
using System.Drawing;
using System.Drawing.Imaging;

#endregion Imports

/// <summary>
/// 代替 gdi32 的几个设备上下文操作（Mono 下没有 gdi32）：量文字大小，按颜色键复制画面。
/// 设备上下文是 Graphics.GetHdc 取得的句柄；GdiTextDrawer 在某个句柄上最后画的那一层留在这里，复制时取用。
/// </summary>
internal static class NativeGdi
{
    // 每个线程只留最后画的一层（导出在后台线程，预览在界面线程）
    [ThreadStatic]
    private static IntPtr layerHdc;

    [ThreadStatic]
    private static Bitmap layer;

    /// <summary>
    /// 量出文字用这个字体输出时文字格的大小（GetTextExtentPoint32）。
    /// </summary>
    public static void GetTextExtentPoint32(IntPtr hdc, FontHandle font, string text, ref Size size)
    {
        using (Graphics graphics = Graphics.FromHdc(hdc))
            size = Size.Ceiling(graphics.MeasureString(text, font.GetFont(), PointF.Empty, StringFormat.GenericTypographic));
    }

    /// <summary>
    /// 把 source 上的画面复制到 target，颜色等于 key 的像素不复制（TransparentBlt）。
    /// </summary>
    public static void TransparentBlt(IntPtr source, IntPtr target, Size size, Color key)
    {
        if (layer == null || layerHdc != source)
            return;
        using (Graphics graphics = Graphics.FromHdc(target))
        using (var attributes = new ImageAttributes())
        {
            attributes.SetColorKey(key, key);
            graphics.DrawImage(layer, new Rectangle(Point.Empty, size), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, attributes);
        }
    }

    /// <summary>
    /// 保管画在这个设备上下文上的一层，取代以前的一层。
    /// </summary>
    internal static void Keep(IntPtr hdc, Bitmap value)
    {
        layer?.Dispose();
        layerHdc = hdc;
        layer = value;
    }
}
