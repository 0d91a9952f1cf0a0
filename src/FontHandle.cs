#region Imports

using System;
using System.Drawing;

#endregion Imports

/// <summary>
/// 绘制文字用的字体句柄：与 GDI 的 CreateFont 相同，正的高度是字符格（上升加下降）的像素高度，
/// 找不到的字体由系统换成相近的字体。Mono 下没有 gdi32，字体用 System.Drawing 建立。
/// </summary>
internal sealed class FontHandle : IDisposable
{
    private readonly Font font;
    private readonly bool antialias;

    /// <summary>
    /// 建立字体。
    /// </summary>
    /// <param name="name">字体名。</param>
    /// <param name="height">字符格的像素高度。</param>
    /// <param name="antialias">文字是否抗锯齿。</param>
    public FontHandle(string name, int height, bool antialias)
    {
        using (var probe = new Font(name, height, GraphicsUnit.Pixel))
        {
            FontFamily family = probe.FontFamily;
            int cell = family.GetCellAscent(probe.Style) + family.GetCellDescent(probe.Style);
            font = new Font(family, Math.Max(1f, (float)height * family.GetEmHeight(probe.Style) / cell), GraphicsUnit.Pixel);
        }
        this.antialias = antialias;
    }

    /// <summary>
    /// 字体。
    /// </summary>
    public Font GetFont() => font;

    /// <summary>
    /// 文字是否抗锯齿。
    /// </summary>
    public bool IsAntialias() => antialias;

    public void Dispose() => font.Dispose();
}
