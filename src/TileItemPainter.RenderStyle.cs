#region Imports

using System.Drawing;

#endregion Imports

internal partial class TileItemPainter
{
    private partial struct RenderStyle
    {
        /// <summary>
        /// 由轮廓画刷、轮廓宽度与填充画刷建立样式。
        /// </summary>
        public static RenderStyle Create(Brush outline, float width, Brush fill) => new RenderStyle(new Pen(outline, width), (Brush)fill.Clone());
    }
}
