/*
 * Paints list-view items as rounded tiles, but only when the owning CharacterListView is in Tile
 * view. DrawItem draws into an offscreen buffer and then calls DrawBadgeAndLabel. That method
 * picks a cached background bitmap by selection state first and filter highlight second, draws the
 * description along the bottom, and then calls DrawIcon to draw the item's character scaled to the
 * tile height. The bitmaps, the character font and the description line height are built lazily on
 * first use and then reused for later items. ResetBadges disposes and clears the bitmaps and font
 * so the next draw rebuilds them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Represents the Tile representation renderer for HanBox
/// </summary>
[DesignTimeVisible(false)]
internal partial class TileItemPainter : ItemRendererBase
{
    /// <summary>
    /// Gives DrawIcon the font name and color for the Unihan block of each code point.
    /// </summary>
    private FontSettings settings;
    /// <summary>
    /// These keep the size of the bounds they were first built with, and are reused until
    /// ResetBadges or Dispose.
    /// </summary>
    private Bitmap normalTile;
    private Bitmap selectedTile;
    private Bitmap highlightedTile;
    private Font characterFont;
    /// <summary>
    /// Zero means the line height has not been measured yet.
    /// </summary>
    private int descriptionHeight;
    private List<ItemFilter<bool>> filters;

    public TileItemPainter(FontSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Each style gives an outline brush, an outline width and a fill. Selected and highlighted
    /// tiles use a 3-unit outline, while normal tiles use 1.5.
    /// </summary>
    private static readonly RenderStyle NormalStyle = RenderStyle.Create(Brushes.DarkBlue, 1.5f, Brushes.LemonChiffon);
    private static readonly RenderStyle SelectedStyle = RenderStyle.Create(Brushes.CornflowerBlue, 3f, Brushes.MintCream);
    private static readonly RenderStyle HighlightedStyle = RenderStyle.Create(Brushes.HotPink, 3f, Brushes.LavenderBlush);
    private static readonly Brush DescriptionBrush = Brushes.DarkSlateBlue;
    /// <summary>
    /// Text is centered both ways with no wrapping or clipping. Both the description and the
    /// character use this format.
    /// </summary>
    private static readonly StringFormat CenteredFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip };

    /// <summary>
    /// Gets the font settings of the tiles
    /// </summary>
    protected FontSettings GetFontSettings()
    {
        return settings;
    }

    /// <summary>
    /// Creates the list on first call, so this never returns null. Callers add filters to the
    /// returned list directly.
    /// </summary>
    public List<ItemFilter<bool>> GetFilters()
    {
        if (filters == null)
            filters = new List<ItemFilter<bool>>();

        return filters;
    }

    /// <summary>
    /// Resources are disposed before the fields are nulled, so their GDI handles are freed. The
    /// next draw recreates them at the then-current bounds.
    /// </summary>
    public void ResetBadges()
    {
        DisposeAll(normalTile, selectedTile, highlightedTile, characterFont);

        // Reset back ground tile graphics
        normalTile = selectedTile = highlightedTile = null;

        // Reset the font
        characterFont = null;
    }

    public virtual bool IsHighlighted(object item)
    {
        // With no filters, this returns before item is cast or used.
        if (GetFilters() == null || GetFilters().Count == 0)
            return false;

        DataItem dataItem = item as DataItem;
        // Filters are tried in order, and the first one that returns true for the code point
        // decides.
        foreach (ItemFilter<bool> filter in GetFilters())
            if (filter.Evaluate(dataItem.GetCodePoint()))
                return true;

        return false;
    }

    public override bool DrawItem(DrawListViewItemEventArgs e, Graphics graphics, Rectangle bounds, object item)
    {
        CharacterListView listView = e.Item.ListView as CharacterListView;

        // Returning false tells the caller to fall back to default drawing.
        if (listView == null || listView.GetView() != View.Tile)
            return false;

        // Create a buffered graphics with smoothing and aliasing enabled
        using (BufferedGraphics buffer = BufferedGraphicsManager.Current.Allocate(graphics, bounds))
        {
            using (Graphics target = buffer.Graphics)
            {
                // The buffer is cleared to the list background so the tile's rounded corners show
                // that color.
                target.Clear(listView.BackColor);
                target.SmoothingMode = CharacterListView.GetSmoothingMode();
                target.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // The cast assumes every drawn item is a ListEntry.
                DrawBadgeAndLabel(target, bounds, item, listView, (ListEntry)e.Item);
                buffer.Render();
            }
        }

        return true;
    }

    public void DrawBadgeAndLabel(Graphics graphics, Rectangle bounds, object item, CharacterListView listView, ListEntry entry)
    {
        // Entries with empty text draw nothing beyond the cleared background.
        if (string.IsNullOrEmpty(entry.Text))
            return;

        DataItem dataItem = item as DataItem;

        // Render the component
        Bitmap tile;
        // Selection outranks highlight, so a selected item that matches a filter still uses
        // SelectedStyle.
        if (entry.Selected)
        {
            if (selectedTile == null)
                selectedTile = CreateTileBitmap(bounds, 20, SelectedStyle);

            tile = selectedTile;
        }
        else if (IsHighlighted(item))
        {
            if (highlightedTile == null)
                highlightedTile = CreateTileBitmap(bounds, 20, HighlightedStyle);

            tile = highlightedTile;
        }
        else
        {
            if (normalTile == null)
                normalTile = CreateTileBitmap(bounds, 20, NormalStyle);

            tile = normalTile;
        }

        graphics.DrawImage(tile, bounds);
        // Shrinks the area by 3 px on each side. For example, a 100x80 tile at (0,0) becomes 94x74
        // at (3,3), and the clip keeps text inside it.
        bounds.Inflate(-3, -3);
        graphics.SetClip(bounds);

        // Draw description at bottom
        string description = dataItem.GetDescription();
        if (!string.IsNullOrEmpty(description))
        {
            Rectangle descriptionBounds = bounds;
            // Measured once, from one line of the default font, and kept for the life of the
            // object.
            if (descriptionHeight == 0)
            {
                SizeF lineSize = graphics.MeasureString(" ", SystemFonts.DefaultFont);
                descriptionHeight = (int)lineSize.Height;
            }

            // For example, with Y=3, Height=74 and a line height of 15, the strip covers Y=62 to
            // 77.
            descriptionBounds.Y += descriptionBounds.Height - descriptionHeight;
            descriptionBounds.Height = descriptionHeight;

            graphics.DrawString(description, SystemFonts.DefaultFont, DescriptionBrush, descriptionBounds, CenteredFormat);
        }

        // Draw icon in middle.
        DrawIcon(graphics, bounds, dataItem.GetCodePoint());
    }

    /// <summary>Draws the background tile graphics</summary>
    /// <param name="bounds">Component size</param>
    /// <param name="cornerSize">Corners size</param>
    /// <param name="style">Outline and fill of the tile</param>
    private Bitmap CreateTileBitmap(Rectangle bounds, int cornerSize, RenderStyle style)
    {
        // The path is built from the origin, so the bitmap's own coordinates are used, not the
        // item's position.
        Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);

        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (System.Drawing.Drawing2D.GraphicsPath path = CreateRoundedPath(bounds, cornerSize))
            {
                graphics.FillPath(style.FillBrush, path);
                graphics.DrawPath(style.OutlinePen, path);
            }
        }

        return bitmap;
    }

    /// <summary>Draws character</summary>
    internal void DrawIcon(Graphics graphics, Rectangle bounds, int codePoint)
    {
        // The style depends only on the Unicode block that holds the code point.
        BlockStyle style = settings.FindStyle(UnihanBlocks.GetBlock(codePoint));
        // Code points above U+FFFF become a two-char surrogate string.
        string text = char.ConvertFromUtf32(codePoint);

        using (SolidBrush brush = new SolidBrush(style.Color()))
        {
            // Create a new font?
            if (characterFont == null || characterFont.Name != style.FontName())
            {
                if (characterFont != null)
                    characterFont.Dispose();

                // Two-pass sizing: first use the bounds height as the em size, then measure the
                // character and rescale. For example, with a height of 74 and a measured height of
                // 88, the scale is about 0.84 and the final size about 62 px. The font is cached
                // by name only, so a later call with a different height reuses this size.
                characterFont = new Font(style.FontName(), bounds.Height, GraphicsUnit.Pixel);

                float targetHeight = bounds.Height;
                SizeF size = graphics.MeasureString(text, characterFont);
                float scale = targetHeight / size.Height;

                characterFont.Dispose();
                characterFont = new Font(style.FontName(), bounds.Height * scale, GraphicsUnit.Pixel);
            }

            graphics.DrawString(text, characterFont, brush, bounds, CenteredFormat);
        }
    }

    /// <summary>Creates graphics for a tile</summary>
    /// <param name="bounds">Bounding rectangle</param>
    /// <param name="cornerSize">Corners size</param>
    /// <returns>A new path</returns>
    private System.Drawing.Drawing2D.GraphicsPath CreateRoundedPath(RectangleF bounds, float cornerSize)
    {
        var path = new System.Drawing.Drawing2D.GraphicsPath();  // Construct the graphics path

        var corner = new RectangleF(0, 0, cornerSize, cornerSize);
        // Reduces Width and Height by 4, which pulls the right and bottom arcs inward.
        bounds.Inflate(-2, -2);

        path.AddArc(corner, 180, 90);
        // For a 100x80 tile with 20-unit corners, the arcs start at x=0 and x=76 and at y=0 and
        // y=56, so the outline spans 0 to 96 by 0 to 76.
        corner.X = bounds.Width - cornerSize;  // Position to top-right
        path.AddArc(corner, 270, 90);
        corner.Y = bounds.Height - cornerSize; // Position to bottom-right
        path.AddArc(corner, 0, 90);
        corner.X = 0;            // Position to bottom-left
        path.AddArc(corner, 90, 90);

        // Closes the figure with a line from the last arc back to the start of the first.
        path.CloseFigure();

        // Restoring size
        bounds.Inflate(2, 2);

        return path;
    }

    protected override void Dispose(bool disposing)
    {
        // Frees the same resources as ResetBadges, but the fields are left set.
        DisposeAll(normalTile, selectedTile, highlightedTile, characterFont);
        base.Dispose(disposing);
    }

    private void DisposeAll(params System.IDisposable[] items)
    {
        // Disposes in reverse argument order and skips null entries.
        for (int i = items.Length - 1; i >= 0; i--)
            if (items[i] != null)
                items[i].Dispose();
    }

    private partial struct RenderStyle : System.IDisposable
    {
        /// <summary>
        /// Pairs the outline pen with the fill brush used by CreateTileBitmap.
        /// </summary>
        public readonly Pen OutlinePen;
        public readonly Brush FillBrush;

        public RenderStyle(Pen outlinePen, Brush fillBrush)
        {
            OutlinePen = outlinePen;
            FillBrush = fillBrush;
        }

        /// <summary>
        /// Disposes both the pen and the brush held by this style.
        /// </summary>
        public void Dispose()
        {
            OutlinePen.Dispose();
            FillBrush.Dispose();
        }
    }
}
