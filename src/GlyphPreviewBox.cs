#region Imports

using System.Drawing;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 预览一个汉字：用它所在区段的字体与颜色画在控件中央。
/// </summary>
internal class GlyphPreviewBox : Control
{
    private static readonly StringFormat CenteredFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip };
    private int codePoint;

    public GlyphPreviewBox()
    {
        SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    /// <summary>
    /// 预览的码位；0 为不显示。
    /// </summary>
    public int CodePoint
    {
        get { return codePoint; }
        set { codePoint = value; Invalidate(); }
    }

    /// <summary>
    /// 区段的字体设置。
    /// </summary>
    public FontSettings FontSettings { get; set; }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (codePoint <= 0 || FontSettings == null)
            return;
        BlockStyle style = FontSettings.FindStyle(UnihanBlocks.GetBlock(codePoint));
        using (Font font = new Font(style.FontName(), ClientSize.Height * 0.75f, GraphicsUnit.Pixel))
        using (SolidBrush brush = new SolidBrush(style.Color()))
            e.Graphics.DrawString(char.ConvertFromUtf32(codePoint), font, brush, ClientRectangle, CenteredFormat);
    }
}
