/*
 * Builds a Windows Forms dialog that draws single characters into fixed-size bitmaps and saves one
 * image file per code point. The characters come either from typed text, split into code points,
 * or from a numeric code point range. Font, colors, size, offset, antialiasing and image format
 * come from the settings controls. Every setting change redraws a one-glyph preview on the UI
 * thread. The Start button hands a filled ExportSettings to a BackgroundWorker that draws and
 * saves each code in turn. Both paths go through DrawGlyphs, which picks a GDI text path or a GDI+
 * path depending on whether the named font can be created as a GDI+ Font under that exact name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

#pragma warning disable IDE1006 // 命名样式

/// <summary>
/// Init creates the controls from the constructor, OnLoad fills them from the host's stored export
/// settings, and GetRenderSetting reads them back into an ExportSettings object whenever a preview
/// or an export is built.
/// </summary>
public sealed class GlyphExportForm : FormBase
{

  /// <summary>
  /// Swatch bitmaps shown on the two color buttons. DrawColorIcon fills them from pixel (1,1)
  /// inward, and GetRenderSetting reads that pixel back as the current fore and back color, so the
  /// chosen colors live in these bitmaps rather than in separate fields.
  /// </summary>
  private Bitmap foreColorImage, backColorImage;
  private IContainer components;
  private Label fontLabel;
  private ComboBox fontComboBox;
  private Label imageFormatLabel;
  private ComboBox imageFormatComboBox;
  private Button backColorButton;
  private Button foreColorButton;
  private CheckBox transparentCheckBox;
  private Label outputFolderLabel;
  private TextBox outputFolderTextBox;
  private Button browseButton;
  private CheckBox antialiasCheckBox;
  private Label imageWidthLabel;
  private NumericUpDown imageWidthUpDown;
  private Label imageHeightLabel;
  private NumericUpDown imageHeightUpDown;
  private GroupBox sourceGroupBox;
  private RadioButton rangeRadioButton;
  private CheckBox hexCheckBox;
  private Label rangeToLabel;
  private NumericUpDown rangeEndUpDown;
  private NumericUpDown rangeStartUpDown;
  private RadioButton charsRadioButton;
  private Button startButton;
  private GroupBox previewGroupBox;
  private Label previewIndexLabel;
  private NumericUpDown previewIndexUpDown;
  private ProgressBar progressBar;
  private Label progressLabel;
  private TextBox charsTextBox;
  private FolderBrowserDialog folderBrowserDialog;
  /// <summary>
  /// Init turns on progress reporting and cancellation for this worker; both drawing paths depend
  /// on that when they call ReportProgress and poll CancellationPending.
  /// </summary>
  private BackgroundWorker exportWorker;
  private ColorDialog colorDialog;
  /// <summary>
  /// Owns the current preview bitmap; UpdatePreview disposes the previous image each time it
  /// assigns a new one.
  /// </summary>
  private PictureBox previewPictureBox;
  private Label fontSizeHintLabel;
  /// <summary>
  /// Limited to 0..12 in Init, the same range GDI+ accepts for TextContrast; it is enabled only
  /// while antialiasing is checked.
  /// </summary>
  private NumericUpDown contrastUpDown;
  private Label offsetLabel;
  private NumericUpDown offsetXUpDown;
  private Label offsetYLabel;
  private NumericUpDown offsetYUpDown;
  private Label fontSizeLabel;
  private ComboBox fontSizeComboBox;
  private Panel settingsPanel;

  /// <summary>
  /// Both formats center the glyph on both axes, and NoWrap plus NoClip keep a glyph wider than the
  /// rectangle drawn whole. They differ only in NoFontFallback, which stops GDI+ from borrowing
  /// another font for glyphs the chosen font lacks. DisplayFormatControl shows invisible formatting
  /// characters as visible marks.
  /// </summary>
  private readonly StringFormat noFallbackFormat = new StringFormat
                                      {
                                        Alignment = StringAlignment.Center,
                                        LineAlignment = StringAlignment.Center,
                                        FormatFlags = StringFormatFlags.DisplayFormatControl | StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.NoClip
                                      },
                      fallbackFormat = new StringFormat
                            {
                                Alignment = StringAlignment.Center,
                                LineAlignment = StringAlignment.Center,
                                FormatFlags = StringFormatFlags.DisplayFormatControl | StringFormatFlags.NoWrap | StringFormatFlags.NoClip
                            };

  /// <summary>
  /// Only builds the controls; their values are filled in later by OnLoad.
  /// </summary>
  public GlyphExportForm()
  {
    Init();
  }

  private void OnLoad(object sender, EventArgs e)
  {
    ControlBinder.SetIcon(this, ImageResources.GetImage15());

    // The stored settings are read once here, only to seed the controls.
    var setting = GetHost().GetExportSettings();

    // Set before the handler is attached, so this initial check does not run
    // OnFontCharsInputModeChanged.
    charsRadioButton.Checked = true;
    charsRadioButton.CheckedChanged += OnFontCharsInputModeChanged;

    // 14x14 swatches; DrawColorIcon leaves a 12x12 fill inside a one-pixel border.
    foreColorImage = new Bitmap(14, 14);
    DrawColorIcon(foreColorImage, setting.GetForeColor());
    foreColorButton.Image = foreColorImage;

    backColorImage = new Bitmap(14, 14);
    DrawColorIcon(backColorImage, setting.GetBackColor());
    backColorButton.Image = backColorImage;

    charsTextBox.TextChanged += OnDialTextChanged;

    MessageBoxHelper.FillFontNames(fontComboBox, setting.GetFontName(), false);

    // Range input is bounded from 32, skipping the control codes below it, up to 0x10FFFF, the
    // highest Unicode code point.
    rangeStartUpDown.Minimum = rangeEndUpDown.Minimum = 32;
    rangeStartUpDown.Maximum = rangeEndUpDown.Maximum = 0x10ffff;

    // The handler is attached before the stored value is assigned, so the hex display mode is
    // applied to the range boxes right away.
    hexCheckBox.CheckedChanged += OnFontCharsHexmodeChanged;
    hexCheckBox.Checked = setting.IsHex();

    ControlBinder.SelectText(fontSizeComboBox, ValueConverter.FormatInt(setting.GetFontSize()));

    // These handlers are also attached before the format, antialias and transparency values are
    // loaded below. That way the enable rules are applied to the loaded values: transparency only
    // for the third format, back color only when not transparent, contrast only with antialiasing.
    imageFormatComboBox.SelectedIndexChanged += OnOutputImageFormatChanged;
    transparentCheckBox.CheckedChanged += OnTransparentChanged;

    foreColorButton.Click += OnForeColorPick;
    backColorButton.Click += OnBackColorPick;

    antialiasCheckBox.CheckedChanged += OnFontImageAntialiasChanged;
    // Maps the stored extension to a combo index through the same three table entries OnStartClick
    // uses in the other direction; an extension matching none of them falls back to index 0.
    imageFormatComboBox.SelectedIndex = setting.GetExtension() == StringTable.Get(1483917193)
      ? 0
      : setting.GetExtension() == StringTable.Get(1483917215)
        ? 1
        : setting.GetExtension() == StringTable.Get(1483917157)
          ? 2
          : 0;

    imageWidthUpDown.Minimum = imageHeightUpDown.Minimum = 10;
    imageWidthUpDown.Maximum = imageHeightUpDown.Maximum = 1000;
    ControlBinder.SetValue(imageWidthUpDown, setting.GetImageSize().Width);
    ControlBinder.SetValue(imageHeightUpDown, setting.GetImageSize().Height);
    ControlBinder.SetValue(offsetXUpDown, setting.GetOffset().X);
    ControlBinder.SetValue(offsetYUpDown, setting.GetOffset().Y);
    ControlBinder.SetValue(contrastUpDown, setting.GetContrast());

    antialiasCheckBox.Checked = setting.IsAntialias();
    transparentCheckBox.Checked = setting.IsTransparent();

    // A stored folder is restored only if it still exists on disk.
    if (Directory.Exists(setting.GetFolder())) outputFolderTextBox.Text = setting.GetFolder();

    // The preview subscriptions come last, so the values loaded above do not each trigger a
    // redraw. On the range boxes, OnImageCountChanged is added before OnSettingChanged. Handlers
    // run in subscription order, so the preview index limits are updated before UpdatePreview
    // reads the index.
    imageWidthUpDown.ValueChanged += OnSettingChanged;
    imageHeightUpDown.ValueChanged += OnSettingChanged;
    rangeStartUpDown.ValueChanged += OnImageCountChanged;
    rangeStartUpDown.ValueChanged += OnSettingChanged;
    rangeEndUpDown.ValueChanged += OnImageCountChanged;
    rangeEndUpDown.ValueChanged += OnSettingChanged;
    offsetXUpDown.ValueChanged += OnSettingChanged;
    offsetYUpDown.ValueChanged += OnSettingChanged;
    contrastUpDown.ValueChanged += OnSettingChanged;
    fontSizeComboBox.TextChanged += OnSettingChanged;
    previewIndexUpDown.ValueChanged += OnSettingChanged;
    antialiasCheckBox.CheckedChanged += OnSettingChanged;
    transparentCheckBox.CheckedChanged += OnSettingChanged;
    fontComboBox.SelectedIndexChanged += OnSettingChanged;

    browseButton.Click += OnExportFolderBrowse;

  }

  /// <summary>
  /// Any setting change redraws the preview from the current control values.
  /// </summary>
  private void OnSettingChanged(object sender, EventArgs e)
  {
    UpdatePreview();
  }

  /// <summary>
  /// Keeps the preview index within 1..number of codes. In text mode the count is in code points,
  /// so "A😀B" gives 3 even though it is four UTF-16 units. Empty text disables the box and leaves
  /// its limits as they were. In range mode, 0x41..0x5A gives 26. NumericUpDown moves its Value
  /// into the new limits when they change.
  /// </summary>
  private void OnImageCountChanged(object sender, EventArgs e)
  {
    if (charsRadioButton.Checked)
    {
      previewIndexUpDown.Enabled = charsTextBox.TextLength > 0;
      if (!previewIndexUpDown.Enabled) return;
      previewIndexUpDown.Minimum = 1;
      previewIndexUpDown.Maximum = CharCodes.ToCodePoints(charsTextBox.Text).Length;
    }
    else
    {
      previewIndexUpDown.Enabled = true;
      previewIndexUpDown.Minimum = 1;
      previewIndexUpDown.Maximum = (rangeEndUpDown.Value - rangeStartUpDown.Value) + 1;
    }
  }

  /// <summary>
  /// The dark gray outline covers the outer pixel ring, and the fill starts at (1,1). Pixel (1,1)
  /// therefore always holds the fill color that GetRenderSetting reads back.
  /// </summary>
  private static void DrawColorIcon(Bitmap image, Color i)
  {
    using (var graphics = Graphics.FromImage(image))
    using (var brush = new SolidBrush(i))
    {
      graphics.DrawRectangle(Pens.DarkGray, 0, 0, image.Width - 1, image.Height - 1);
      graphics.FillRectangle(brush, 1, 1, image.Width - 2, image.Height - 2);
    }
  }

  /// <summary>
  /// While an export runs, the same button only requests cancellation; the controls are restored in
  /// OnExportedComplete once the worker stops.
  /// </summary>
  private void OnStartClick(object sender, EventArgs e)
  {
    if (exportWorker.IsBusy)
    {
      exportWorker.CancelAsync();
      return;
    }

    // A blank or whitespace-only folder is rejected before any existence check.
    if (outputFolderTextBox.Text.Trim().Length == 0)
    {
      MessageBoxHelper.ShowWarning("请设置输出文件夹");
      return;
    }

    // A missing folder is created only after the user agrees; if creation fails, the message is
    // shown and the export does not start.
    if (!Directory.Exists(outputFolderTextBox.Text))
    {

      if (!MessageBoxHelper.Ask("输出文字夹不存在,现在创建?")) return;

      try
      {
        Directory.CreateDirectory(outputFolderTextBox.Text);
      }
      catch (Exception ex)
      {
        MessageBoxHelper.ShowWarning(ex.Message);
        return;
      }
    }

    int count;
    IEnumerable<int> unicodes;

    // Range mode counts both ends: 0x41..0x5A gives 26 codes. An end below the start gives a count
    // under 1, and nothing is started.
    if (rangeRadioButton.Checked)
    {
      count = (int)(rangeEndUpDown.Value - rangeStartUpDown.Value) + 1;
      if (count < 1) return;
      unicodes = new UnicodeRange("区域模式", (int)rangeStartUpDown.Value, count);
    }
    else
    {
      // Typed text is split into code points; text with none of them starts nothing.
      var typedCodes = CharCodes.ToCodePoints(charsTextBox.Text);
      if (!CollectionHelper.HasItems<int>(typedCodes)) return;
      var codeList = new CodePointList<int>(typedCodes);
      count = codeList.Count;
      if (count == 0) return;
      unicodes = codeList;
    }
    // The host's settings are filled with the codes, extension, folder and current render options,
    // then passed as the worker argument, where OnExportProcess reads them back from e.Argument.
    var setting = GetHost().GetExportSettings();
    setting.SetCodes(unicodes);
    // Same index-to-extension mapping as in OnLoad, following the item order Bitmap, JPEG, PNG;
    // any index other than 0 or 1 takes the third entry.
    setting.SetExtension(imageFormatComboBox.SelectedIndex == 0 ? StringTable.Get(1483917193) : imageFormatComboBox.SelectedIndex == 1 ? StringTable.Get(1483917215) : StringTable.Get(1483917157));
    setting.SetFolder(outputFolderTextBox.Text);
    GetRenderSetting(setting);
    // The maximum equals the code count because both drawing paths report once per code,
    // whitespace codes included, so a full run fills the bar exactly.
    progressBar.Value = 0;
    progressBar.Maximum = count;
    // Inputs are locked for the whole run so the controls cannot drift from the settings being
    // exported; the button switches to its cancel caption and icon.
    sourceGroupBox.Enabled = settingsPanel.Enabled = false;
    startButton.Text = "取消";
    startButton.Image = ImageResources.GetImage46();

    exportWorker.RunWorkerAsync(setting);
  }

  /// <summary>
  /// Runs on the worker thread. One bitmap with the configured size and pixel format is reused for
  /// every code and disposed at the end. Any exception ends up in e.Error for OnExportedComplete.
  /// </summary>
  private void OnExportProcess(object sender, DoWorkEventArgs e)
  {
    var setting = e.Argument as ExportSettings;
    using (var bitmap = new Bitmap(setting.GetImageSize().Width, setting.GetImageSize().Height, setting.GetPixelFormat()))
      DrawGlyphs(setting, bitmap, false);
  }

  /// <summary>
  /// Each report adds exactly one step; the percentage argument is ignored.
  /// </summary>
  private void OnProgressBarProgressChanged(object sender, ProgressChangedEventArgs e)
  {
    progressBar.Increment(1);
  }

  /// <summary>
  /// Runs after completion, cancellation or failure alike; it restores the controls, and only a
  /// failure shows a message.
  /// </summary>
  private void OnExportedComplete(object sender, RunWorkerCompletedEventArgs e)
  {
    sourceGroupBox.Enabled = settingsPanel.Enabled = true;
    startButton.Text = "開始";
    startButton.Image = ImageResources.GetImage38();
    if (e.Error != null) MessageBoxHelper.ShowWarning(e.Error.Message);
  }

  /// <summary>
  /// Draws one code into a new bitmap without saving it. In range mode the index is added to the
  /// start, so start 0x4E00 with index 3 gives 0x4E02. Empty text previews code 32, a space. The
  /// Bitmap(width, height) constructor gives 32bpp ARGB, so transparent areas stay transparent in
  /// the preview.
  /// </summary>
  private void UpdatePreview()
  {
    int[] codes;

    if (rangeRadioButton.Checked)
      codes = new[] { (int)(previewIndexUpDown.Value + rangeStartUpDown.Value - 1) };
    else if (charsTextBox.Text.Length < 1)
      codes = new[] { 32 };
    else
      codes = new[] { CharCodes.ToCodePoints(charsTextBox.Text)[(int)previewIndexUpDown.Value - 1] };

    // A new settings object is used so the preview does not touch the host's export settings; no
    // folder is set because usePreview prevents saving.
    var setting = new ExportSettings();
    setting.SetCodes(codes);

    GetRenderSetting(setting);
    setting.SetExtension(StringTable.Get(1483917193));

    var bitmap = new Bitmap(setting.GetImageSize().Width, setting.GetImageSize().Height);
    // On a drawing failure the new bitmap is disposed and the exception rethrown. The old preview
    // image is replaced and disposed only after a successful draw.
    try
    {
      DrawGlyphs(setting, bitmap, true);
    }
    catch
    {
      bitmap.Dispose();
      throw;
    }
    if (previewPictureBox.Image != null) previewPictureBox.Image.Dispose();
    previewPictureBox.Image = bitmap;
  }

  /// <summary>
  /// Copies the control state into the given settings. The font list's first entry is flagged as
  /// "first font", which makes DrawGlyphs skip its name check and the GDI+ path use fallbackFormat.
  /// Colors are read from swatch pixel (1,1).
  /// </summary>
  private void GetRenderSetting(ExportSettings renderSetting)
  {
    renderSetting.SetFirstFont(fontComboBox.SelectedIndex == 0);
    renderSetting.SetFontName(fontComboBox.Text);
    renderSetting.SetForeColor(foreColorImage.GetPixel(1, 1));
    renderSetting.SetBackColor(backColorImage.GetPixel(1, 1));
    renderSetting.SetHex(hexCheckBox.Checked);
    renderSetting.SetTransparent(transparentCheckBox.Checked);
    renderSetting.SetContrast((byte)contrastUpDown.Value);
    // The first size item, or text that does not parse, becomes 0. Both drawing paths treat 0 as
    // "fit the image height".
    renderSetting.SetFontSize(fontSizeComboBox.SelectedIndex == 0 ? 0 : ValueConverter.ParseIntOrDefault(fontSizeComboBox.Text, 0));

    renderSetting.SetAntialias(antialiasCheckBox.Checked);
    renderSetting.SetImageSize(new Size((int)imageWidthUpDown.Value, (int)imageHeightUpDown.Value));
    renderSetting.SetOffset(new Point((int)offsetXUpDown.Value, (int)offsetYUpDown.Value));
  }



  /// <summary>
  /// A probe font at size 20 decides the path. GDI+ substitutes another family for an unknown name,
  /// so a Name that differs from the requested one sends drawing to the GDI path, and so does a
  /// constructor failure. The filter catches only a failure to create the probe; an exception
  /// thrown by DrawGlyphsWithGdi inside the try propagates instead of being retried. The probe is
  /// disposed before the GDI+ path runs.
  /// </summary>
  private void DrawGlyphs(ExportSettings setting, Bitmap bitmap, bool usePreview)
  {
    Font fontTest = null;
    try
    {
      fontTest = new Font(setting.GetFontName(), 20);
      if (!setting.IsFirstFont() && string.Compare(fontTest.Name, setting.GetFontName(), StringComparison.OrdinalIgnoreCase) != 0)
      {
        DrawGlyphsWithGdi(setting, bitmap, usePreview);
        return;
      }
    }
    catch (Exception) when (fontTest == null)
    {
      DrawGlyphsWithGdi(setting, bitmap, usePreview);
      return;
    }
    finally
    {
      fontTest?.Dispose();
    }
    DrawGlyphsWithGdiPlus(setting, bitmap, usePreview);
  }

  /// <summary>
  /// Draws each code with GDI text calls into an off-screen buffer, then copies it to the bitmap.
  /// The rectangle carries the offset as its location but the bitmap's full size.
  /// </summary>
  private void DrawGlyphsWithGdi(ExportSettings setting, Bitmap bitmap, bool usePreview)
  {
    var rectangle = new Rectangle(setting.GetOffset().X, setting.GetOffset().Y, bitmap.Width, bitmap.Height);
    // With automatic size, the font height is the bitmap height: a 64-pixel-high image uses 64.
    var fontPoint = setting.GetFontSize() < 1 ? bitmap.Height : setting.GetFontSize();
    using (var graphics = Graphics.FromImage(bitmap))
    using (var font = new FontHandle(setting.GetFontName(), fontPoint, setting.IsAntialias()))
    {
      string ch = CharCodes.ToText(CollectionHelper.FirstOrDefault<int>(setting.GetCodes()));

      foreach (var unicode in setting.GetCodes())
      {
        // The bitmap is cleared for every code, so nothing from the previous code remains in it.
        graphics.Clear(Color.Transparent);
        ch = CharCodes.ToText(unicode);
        // A fresh buffer the size of the bitmap is allocated for each code and released at the end
        // of the iteration.
        using (var context = new BufferedGraphicsContext())
        using (var grapc = context.Allocate(graphics, new Rectangle(Point.Empty, rectangle.Size)))
        {
          grapc.Graphics.Clear(setting.GetBackColor());
          // The HDC taken for measuring must be released before the buffer's Graphics is used
          // again, because GDI+ rejects Graphics calls while an HDC is held.
          var strSize = new Size();

          // 文字测量
          NativeGdi.GetTextExtentPoint32(grapc.Graphics.GetHdc(), font, ch, ref strSize);
          // 释放掉 dc, 清空 graphics 绘制队列
          grapc.Graphics.ReleaseHdc();
          // Centers the measured text. For a 64x64 image and a 30x40 extent the start is (17,12),
          // and an offset of (2,-3) then moves it to (19,9). An empty extent starts at the
          // rectangle's location instead.
          var pt = strSize.IsEmpty
                     ? rectangle.Location
                     : new Point((rectangle.Width - strSize.Width) >> 1, (rectangle.Height - strSize.Height) >> 1);

          pt.Offset(setting.GetOffset());
          // 文字输出到画布
          GdiTextDrawer.TextOut(grapc.Graphics, font, CharCodes.ToText(unicode), setting.GetForeColor(), setting.GetBackColor(), pt);

          // In transparent mode the buffer is blitted into the bitmap with the back color as the
          // key. Both HDCs are released in finally, even if the blit throws. Otherwise Render
          // copies the buffer onto the bitmap's Graphics.
          if (setting.IsTransparent())
          {
            var dc1 = graphics.GetHdc();
            var dc2 = grapc.Graphics.GetHdc();
            try
            {
              NativeGdi.TransparentBlt(dc2, dc1, rectangle.Size, setting.GetBackColor());
            }
            finally
            {
              // 使用 完毕 后释放 GDC
              graphics.ReleaseHdc(); // 释放画布句柄
              grapc.Graphics.ReleaseHdc(); //　释放画板上下文句柄
            }
          }
          else
          {
            grapc.Render();
          }
        }

        // Only exports report and save. Progress is reported for every code, but codes whose first
        // character is whitespace write no file. Cancellation is checked after the save, so the
        // current code always finishes first.
        if (!usePreview)
        {
          exportWorker.ReportProgress(1);
          if (!char.IsWhiteSpace(CharCodes.ToText(unicode), 0)) bitmap.Save(GetOutputFilename(setting, unicode), setting.GetImageFormat());
          if (exportWorker.CancellationPending) break;
        }
      }
    }
  }

  /// <summary>
  /// Builds the name from the folder, the code and the extension. Hex uses lowercase with at least
  /// four digits: 65 becomes "0041" and 0x1F600 becomes "1f600". Decimal pads to five digits: 65
  /// becomes "00065" and 0x10FFFF becomes "1114111".
  /// </summary>
  private static string GetOutputFilename(ExportSettings renderSetting, int unicode)
    => FileHelper.Combine(renderSetting.GetFolder(),
        unicode.ToString(renderSetting.IsHex()
                           ? @"x4"
                           : @"d5") +
        "." + renderSetting.GetExtension());

  /// <summary>
  /// Draws each code with Graphics.DrawString. A single scaled font is computed from the first code
  /// and reused for every code.
  /// </summary>
  private void DrawGlyphsWithGdiPlus(ExportSettings setting, Bitmap bitmap, bool usePreview)
  {
    var rectangle = new Rectangle(setting.GetOffset().X, setting.GetOffset().Y, bitmap.Width, bitmap.Height);

    using (var graphics = Graphics.FromImage(bitmap))
    using (var brush = new SolidBrush(setting.GetForeColor()))
    using (var font = new Font(setting.GetFontName(), 100f, GraphicsUnit.Pixel))
    {
      // Without antialiasing, glyphs are drawn one bit per pixel. With it, grid-fitted
      // antialiasing is used with the configured contrast, the only place that contrast takes
      // effect.
      if (!setting.IsAntialias())
      {
        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixel;
      }
      // 抗锯齿
      else
      {
        graphics.SmoothingMode = SmoothingMode.HighQuality;
        graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
        graphics.TextContrast = setting.GetContrast();
      }

      // Measuring the first code at 100 px gives the scale for automatic size: the size is 100 ×
      // image height / measured height. An image 64 px high with a measured height of 125 px gives
      // 51.2 px. The hints set above already apply to this measurement.
      string ch = CharCodes.ToText(CollectionHelper.FirstOrDefault<int>(setting.GetCodes()));
      var size = graphics.MeasureString(ch, font);
      var fontPoint = setting.GetFontSize() < 1 ? 100f * setting.GetImageSize().Height / size.Height : setting.GetFontSize(); // 绘制区域大于文字区(图片高度默认与字体大小相同，绘制时要放大画笔) 因此要除以一下。
      // The first font entry allows font fallback; any other font draws only its own glyphs.
      var textFormat = setting.IsFirstFont() ? fallbackFormat : noFallbackFormat;
      // Transparent mode clears to a fully transparent background instead of the back color.
      var backColor = setting.IsTransparent() ? Color.Transparent : setting.GetBackColor();

      using (var fnt = new Font(setting.GetFontName(), fontPoint, GraphicsUnit.Pixel))
        foreach (var unicode in setting.GetCodes())
        {
          graphics.Clear(backColor);
          ch = CharCodes.ToText(unicode);
          // The text is centered in a rectangle positioned at the offset with the bitmap's size,
          // so the offset shifts the center. A 64x64 image with offset (4,0) centers the glyph at
          // (36,32).
          graphics.DrawString(ch, fnt, brush, rectangle, textFormat);

          // Same reporting, whitespace skip and cancellation check as the GDI path.
          if (!usePreview)
          {
            exportWorker.ReportProgress(1);
            if (!char.IsWhiteSpace(CharCodes.ToText(unicode), 0)) bitmap.Save(GetOutputFilename(setting, unicode), setting.GetImageFormat());
            if (exportWorker.CancellationPending) break;
          }
        }
    }
  }

  /// <summary>
  /// Besides the designer container, this releases the two color swatches and the current preview
  /// image, none of which are owned by components.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing && components != null) components.Dispose();
    if (disposing)
    {
      foreColorImage?.Dispose();
      backColorImage?.Dispose();
      previewPictureBox.Image?.Dispose();
    }
    base.Dispose(disposing);
  }

  /// <summary>
  /// Creates and lays out every control. Layout is suspended and the up-downs held in BeginInit
  /// until all properties are set, then resumed in the reverse order at the end.
  /// </summary>
  private void Init()
  {
    fontLabel = new Label();
    fontComboBox = new ComboBox();
    imageFormatLabel = new Label();
    imageFormatComboBox = new ComboBox();
    backColorButton = new Button();
    foreColorButton = new Button();
    transparentCheckBox = new CheckBox();
    outputFolderLabel = new Label();
    outputFolderTextBox = new TextBox();
    browseButton = new Button();
    antialiasCheckBox = new CheckBox();
    imageWidthLabel = new Label();
    imageWidthUpDown = new NumericUpDown();
    imageHeightLabel = new Label();
    imageHeightUpDown = new NumericUpDown();
    sourceGroupBox = new GroupBox();
    charsTextBox = new TextBox();
    rangeRadioButton = new RadioButton();
    hexCheckBox = new CheckBox();
    rangeToLabel = new Label();
    rangeEndUpDown = new NumericUpDown();
    rangeStartUpDown = new NumericUpDown();
    charsRadioButton = new RadioButton();
    startButton = new Button();
    previewGroupBox = new GroupBox();
    previewPictureBox = new PictureBox();
    previewIndexLabel = new Label();
    previewIndexUpDown = new NumericUpDown();
    progressBar = new ProgressBar();
    progressLabel = new Label();
    folderBrowserDialog = new FolderBrowserDialog();
    exportWorker = new BackgroundWorker();
    colorDialog = new ColorDialog();
    fontSizeHintLabel = new Label();
    contrastUpDown = new NumericUpDown();
    offsetLabel = new Label();
    offsetXUpDown = new NumericUpDown();
    offsetYLabel = new Label();
    offsetYUpDown = new NumericUpDown();
    fontSizeLabel = new Label();
    fontSizeComboBox = new ComboBox();
    settingsPanel = new Panel();
    ((ISupportInitialize)imageWidthUpDown).BeginInit();
    ((ISupportInitialize)imageHeightUpDown).BeginInit();
    sourceGroupBox.SuspendLayout();
    ((ISupportInitialize)rangeEndUpDown).BeginInit();
    ((ISupportInitialize)rangeStartUpDown).BeginInit();
    previewGroupBox.SuspendLayout();
    ((ISupportInitialize)previewPictureBox).BeginInit();
    ((ISupportInitialize)previewIndexUpDown).BeginInit();
    ((ISupportInitialize)contrastUpDown).BeginInit();
    ((ISupportInitialize)offsetXUpDown).BeginInit();
    ((ISupportInitialize)offsetYUpDown).BeginInit();
    settingsPanel.SuspendLayout();
    SuspendLayout();
    // 
    // fontLabel
    // 
    fontLabel.AutoSize = true;
    fontLabel.Location = new Point(4, 4);
    fontLabel.Name = "cyz";
    fontLabel.Size = new Size(41, 12);
    fontLabel.TabIndex = 1;
    fontLabel.Text = "填充色";
    // 
    // fontComboBox
    // 
    fontComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    fontComboBox.Location = new Point(75, 1);
    fontComboBox.Name = "cza";
    fontComboBox.Size = new Size(211, 20);
    fontComboBox.TabIndex = 2;
    // 
    // imageFormatLabel
    // 
    imageFormatLabel.AutoSize = true;
    imageFormatLabel.Location = new Point(4, 196);
    imageFormatLabel.Name = "czb";
    imageFormatLabel.Size = new Size(65, 12);
    imageFormatLabel.TabIndex = 22;
    imageFormatLabel.Text = "輸出圖片格式";
    // 
    // imageFormatComboBox
    // 
    imageFormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    // This item order sets the index mapping used in OnLoad, OnStartClick and
    // OnOutputImageFormatChanged: 0 Bitmap, 1 JPEG, 2 PNG.
    imageFormatComboBox.Items.AddRange(new object[] { "Bitmap", "JPEG", "PNG" });
    imageFormatComboBox.Location = new Point(75, 193);
    imageFormatComboBox.Name = "czc";
    imageFormatComboBox.Size = new Size(211, 20);
    imageFormatComboBox.TabIndex = 23;
    // 
    // backColorButton
    // 
    backColorButton.Location = new Point(110, 80);
    backColorButton.Name = "czd";
    backColorButton.Size = new Size(100, 23);
    backColorButton.TabIndex = 9;
    backColorButton.Text = "選擇字體背景色";
    backColorButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    backColorButton.UseVisualStyleBackColor = true;
    // 
    // foreColorButton
    // 
    foreColorButton.Location = new Point(4, 80);
    foreColorButton.Name = "cze";
    foreColorButton.Size = new Size(100, 23);
    foreColorButton.TabIndex = 8;
    foreColorButton.Text = "選擇字體顏色";
    foreColorButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    foreColorButton.UseVisualStyleBackColor = true;
    // 
    // transparentCheckBox
    // 
    transparentCheckBox.AutoSize = true;
    transparentCheckBox.Location = new Point(218, 84);
    transparentCheckBox.Name = "czf";
    transparentCheckBox.Size = new Size(72, 16);
    transparentCheckBox.TabIndex = 10;
    transparentCheckBox.Text = "分别输出";
    transparentCheckBox.UseVisualStyleBackColor = true;
    // 
    // outputFolderLabel
    // 
    outputFolderLabel.AutoSize = true;
    outputFolderLabel.Location = new Point(4, 168);
    outputFolderLabel.Name = "czg";
    outputFolderLabel.Size = new Size(65, 12);
    outputFolderLabel.TabIndex = 19;
    outputFolderLabel.Text = "輸出文件夾";
    // 
    // outputFolderTextBox
    // 
    outputFolderTextBox.Location = new Point(75, 165);
    outputFolderTextBox.Name = "czh";
    outputFolderTextBox.Size = new Size(138, 21);
    outputFolderTextBox.TabIndex = 20;
    // 
    // browseButton
    // 
    browseButton.Location = new Point(218, 163);
    browseButton.Name = "czi";
    browseButton.Size = new Size(75, 23);
    browseButton.TabIndex = 21;
    browseButton.Text = "瀏覽(...)";
    browseButton.UseVisualStyleBackColor = true;
    // 
    // antialiasCheckBox
    // 
    antialiasCheckBox.AutoSize = true;
    antialiasCheckBox.Location = new Point(75, 28);
    antialiasCheckBox.Name = "czj";
    antialiasCheckBox.Size = new Size(72, 16);
    antialiasCheckBox.TabIndex = 3;
    antialiasCheckBox.Text = "启用抗锯齿";
    antialiasCheckBox.UseVisualStyleBackColor = true;
    // 
    // imageWidthLabel
    // 
    imageWidthLabel.AutoSize = true;
    imageWidthLabel.Location = new Point(4, 111);
    imageWidthLabel.Name = "czk";
    imageWidthLabel.Size = new Size(65, 12);
    imageWidthLabel.TabIndex = 11;
    imageWidthLabel.Text = "輸出圖片尺寸";
    // 
    // imageWidthUpDown
    // 
    imageWidthUpDown.Location = new Point(75, 109);
    imageWidthUpDown.Name = "czl";
    imageWidthUpDown.Size = new Size(56, 21);
    imageWidthUpDown.TabIndex = 12;
    // 
    // imageHeightLabel
    // 
    imageHeightLabel.AutoSize = true;
    imageHeightLabel.Location = new Point(143, 111);
    imageHeightLabel.Name = "czm";
    imageHeightLabel.Size = new Size(65, 12);
    imageHeightLabel.TabIndex = 13;
    imageHeightLabel.Text = "輸出圖片高";
    // 
    // imageHeightUpDown
    // 
    imageHeightUpDown.Location = new Point(213, 109);
    imageHeightUpDown.Name = "czn";
    imageHeightUpDown.Size = new Size(56, 21);
    imageHeightUpDown.TabIndex = 14;
    // 
    // sourceGroupBox
    // 
    sourceGroupBox.Controls.Add(charsTextBox);
    sourceGroupBox.Controls.Add(rangeRadioButton);
    sourceGroupBox.Controls.Add(hexCheckBox);
    sourceGroupBox.Controls.Add(rangeToLabel);
    sourceGroupBox.Controls.Add(rangeEndUpDown);
    sourceGroupBox.Controls.Add(rangeStartUpDown);
    sourceGroupBox.Controls.Add(charsRadioButton);
    sourceGroupBox.Location = new Point(14, 7);
    sourceGroupBox.Name = "czo";
    sourceGroupBox.Size = new Size(294, 163);
    sourceGroupBox.TabIndex = 0;
    sourceGroupBox.TabStop = false;
    sourceGroupBox.Text = "輸出爲";
    // 
    // charsTextBox
    // 
    charsTextBox.AcceptsReturn = true;
    charsTextBox.Location = new Point(24, 42);
    charsTextBox.Multiline = true;
    charsTextBox.Name = "dab";
    charsTextBox.ScrollBars = ScrollBars.Vertical;
    charsTextBox.Size = new Size(260, 71);
    charsTextBox.TabIndex = 1;
    // 
    // rangeRadioButton
    // 
    rangeRadioButton.AutoSize = true;
    rangeRadioButton.Location = new Point(6, 119);
    rangeRadioButton.Name = "czp";
    rangeRadioButton.Size = new Size(131, 16);
    rangeRadioButton.TabIndex = 2;
    rangeRadioButton.TabStop = true;
    rangeRadioButton.Text = "按Unicode碼指定區域";
    rangeRadioButton.UseVisualStyleBackColor = true;
    // 
    // hexCheckBox
    // 
    hexCheckBox.AutoSize = true;
    hexCheckBox.Location = new Point(24, 141);
    hexCheckBox.Name = "czq";
    hexCheckBox.Size = new Size(96, 16);
    hexCheckBox.TabIndex = 6;
    hexCheckBox.Text = "十六進制編碼";
    hexCheckBox.UseVisualStyleBackColor = true;
    // 
    // rangeToLabel
    // 
    rangeToLabel.AutoSize = true;
    rangeToLabel.Location = new Point(205, 121);
    rangeToLabel.Name = "czr";
    rangeToLabel.Size = new Size(17, 12);
    rangeToLabel.TabIndex = 4;
    rangeToLabel.Text = "至";
    // 
    // rangeEndUpDown
    // 
    rangeEndUpDown.Location = new Point(228, 119);
    rangeEndUpDown.Name = "czs";
    rangeEndUpDown.Size = new Size(56, 21);
    rangeEndUpDown.TabIndex = 5;
    // 
    // rangeStartUpDown
    // 
    rangeStartUpDown.Location = new Point(143, 119);
    rangeStartUpDown.Name = "czt";
    rangeStartUpDown.Size = new Size(56, 21);
    rangeStartUpDown.TabIndex = 3;
    // 
    // charsRadioButton
    // 
    charsRadioButton.AutoSize = true;
    charsRadioButton.Location = new Point(6, 20);
    charsRadioButton.Name = "czu";
    charsRadioButton.Size = new Size(83, 16);
    charsRadioButton.TabIndex = 0;
    charsRadioButton.TabStop = true;
    charsRadioButton.Text = "按字符進行";
    charsRadioButton.UseVisualStyleBackColor = true;
    // 
    // startButton
    // 
    startButton.Image = ImageResources.GetImage38();
    startButton.Location = new Point(230, 402);
    startButton.Name = "czv";
    startButton.Size = new Size(75, 23);
    startButton.TabIndex = 26;
    startButton.Text = "開始";
    startButton.TextImageRelation = TextImageRelation.ImageBeforeText;
    startButton.UseVisualStyleBackColor = true;
    startButton.Click += OnStartClick;
    // 
    // previewGroupBox
    // 
    previewGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    previewGroupBox.Controls.Add(previewPictureBox);
    previewGroupBox.Controls.Add(previewIndexLabel);
    previewGroupBox.Controls.Add(previewIndexUpDown);
    previewGroupBox.Location = new Point(314, 7);
    previewGroupBox.Name = "czw";
    previewGroupBox.Size = new Size(306, 425);
    previewGroupBox.TabIndex = 27;
    previewGroupBox.TabStop = false;
    previewGroupBox.Text = "預覽";
    // 
    // previewPictureBox
    // 
    previewPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    previewPictureBox.BackColor = Color.Transparent;
    previewPictureBox.BorderStyle = BorderStyle.FixedSingle;
    previewPictureBox.Location = new Point(8, 42);
    previewPictureBox.Name = "daf";
    previewPictureBox.Size = new Size(292, 377);
    previewPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
    previewPictureBox.TabIndex = 12;
    previewPictureBox.TabStop = false;
    // 
    // previewIndexLabel
    // 
    previewIndexLabel.AutoSize = true;
    previewIndexLabel.Location = new Point(6, 22);
    previewIndexLabel.Name = "czx";
    previewIndexLabel.Size = new Size(65, 12);
    previewIndexLabel.TabIndex = 0;
    previewIndexLabel.Text = "顯示第：字符";
    // 
    // previewIndexUpDown
    // 
    previewIndexUpDown.Enabled = false;
    previewIndexUpDown.Location = new Point(77, 20);
    previewIndexUpDown.Name = "czy";
    previewIndexUpDown.Size = new Size(56, 21);
    previewIndexUpDown.TabIndex = 1;
    // 
    // progressBar
    // 
    progressBar.Location = new Point(82, 402);
    progressBar.Name = "czz";
    progressBar.Size = new Size(138, 23);
    progressBar.Style = ProgressBarStyle.Continuous;
    progressBar.TabIndex = 25;
    // 
    // progressLabel
    // 
    progressLabel.AutoSize = true;
    progressLabel.Location = new Point(11, 407);
    progressLabel.Name = "daa";
    progressLabel.Size = new Size(41, 12);
    progressLabel.TabIndex = 24;
    progressLabel.Text = "進度：";
    // 
    // exportWorker
    // 
    exportWorker.WorkerReportsProgress = true;
    exportWorker.WorkerSupportsCancellation = true;
    exportWorker.DoWork += OnExportProcess;
    exportWorker.RunWorkerCompleted += OnExportedComplete;
    exportWorker.ProgressChanged += OnProgressBarProgressChanged;
    // 
    // colorDialog
    // 
    colorDialog.FullOpen = true;
    // 
    // fontSizeHintLabel
    // 
    fontSizeHintLabel.AutoSize = true;
    fontSizeHintLabel.Location = new Point(174, 204);
    fontSizeHintLabel.Name = "dag";
    fontSizeHintLabel.Size = new Size(41, 12);
    fontSizeHintLabel.TabIndex = 4;
    fontSizeHintLabel.Text = "字體大小";
    // 
    // contrastUpDown
    // 
    contrastUpDown.Enabled = false;
    contrastUpDown.Location = new Point(213, 27);
    // The int array gives the decimal's raw bits, so { 12, 0, 0, 0 } is 12.
    contrastUpDown.Maximum = new decimal(new[] { 12, 0, 0, 0 });
    contrastUpDown.Name = "dah";
    contrastUpDown.Size = new Size(56, 21);
    contrastUpDown.TabIndex = 5;
    // 
    // offsetLabel
    // 
    offsetLabel.AutoSize = true;
    offsetLabel.Location = new Point(4, 138);
    offsetLabel.Name = "dai";
    offsetLabel.Size = new Size(65, 12);
    offsetLabel.TabIndex = 15;
    offsetLabel.Text = "輸出圖片位移";
    // 
    // offsetXUpDown
    // 
    offsetXUpDown.Location = new Point(75, 136);
    offsetXUpDown.Maximum = new decimal(new[] { 500, 0, 0, 0 });
    // The sign bit in the fourth element makes this -500, so both offsets range from -500 to 500.
    offsetXUpDown.Minimum = new decimal(new[] { 500, 0, 0, -2147483648 });
    offsetXUpDown.Name = "daj";
    offsetXUpDown.Size = new Size(56, 21);
    offsetXUpDown.TabIndex = 16;
    // 
    // offsetYLabel
    // 
    offsetYLabel.AutoSize = true;
    offsetYLabel.Location = new Point(143, 138);
    offsetYLabel.Name = "dak";
    offsetYLabel.Size = new Size(65, 12);
    offsetYLabel.TabIndex = 17;
    offsetYLabel.Text = "輸出圖片高位";
    // 
    // offsetYUpDown
    // 
    offsetYUpDown.Location = new Point(213, 136);
    offsetYUpDown.Maximum = new decimal(new[] { 500, 0, 0, 0 });
    offsetYUpDown.Minimum = new decimal(new[] { 500, 0, 0, -2147483648 });
    offsetYUpDown.Name = "dal";
    offsetYUpDown.Size = new Size(56, 21);
    offsetYUpDown.TabIndex = 18;
    // 
    // fontSizeLabel
    // 
    fontSizeLabel.AutoSize = true;
    fontSizeLabel.Location = new Point(4, 57);
    fontSizeLabel.Name = "dam";
    fontSizeLabel.Size = new Size(65, 12);
    fontSizeLabel.TabIndex = 6;
    fontSizeLabel.Text = "字體大小(em)";
    // 
    // fontSizeComboBox
    // 
    fontSizeComboBox.Items.AddRange(new object[] { "自動", "4", "5", "6", "8", "10", "12", "14", "15", "16", "18", "20", "25", "30", "40", "50" });
    fontSizeComboBox.Location = new Point(75, 54);
    fontSizeComboBox.Name = "dan";
    fontSizeComboBox.Size = new Size(56, 20);
    fontSizeComboBox.TabIndex = 7;
    // 
    // settingsPanel
    // 
    settingsPanel.Controls.Add(fontSizeLabel);
    settingsPanel.Controls.Add(fontLabel);
    settingsPanel.Controls.Add(offsetYLabel);
    settingsPanel.Controls.Add(imageWidthUpDown);
    settingsPanel.Controls.Add(offsetLabel);
    settingsPanel.Controls.Add(offsetXUpDown);
    settingsPanel.Controls.Add(contrastUpDown);
    settingsPanel.Controls.Add(imageHeightUpDown);
    settingsPanel.Controls.Add(offsetYUpDown);
    settingsPanel.Controls.Add(fontComboBox);
    settingsPanel.Controls.Add(fontSizeComboBox);
    settingsPanel.Controls.Add(imageFormatLabel);
    settingsPanel.Controls.Add(imageFormatComboBox);
    settingsPanel.Controls.Add(backColorButton);
    settingsPanel.Controls.Add(imageHeightLabel);
    settingsPanel.Controls.Add(foreColorButton);
    settingsPanel.Controls.Add(imageWidthLabel);
    settingsPanel.Controls.Add(transparentCheckBox);
    settingsPanel.Controls.Add(antialiasCheckBox);
    settingsPanel.Controls.Add(outputFolderLabel);
    settingsPanel.Controls.Add(browseButton);
    settingsPanel.Controls.Add(outputFolderTextBox);
    settingsPanel.Location = new Point(12, 175);
    settingsPanel.Name = "dao";
    settingsPanel.Size = new Size(296, 221);
    settingsPanel.TabIndex = 28;
    // 
    // GlyphExportForm
    // 
    AcceptButton = startButton;
    AutoScaleDimensions = new SizeF(6F, 12F);
    AutoScaleMode = AutoScaleMode.Font;
    ClientSize = new Size(632, 444);
    Controls.Add(fontSizeHintLabel);
    Controls.Add(progressLabel);
    Controls.Add(progressBar);
    Controls.Add(previewGroupBox);
    Controls.Add(startButton);
    Controls.Add(sourceGroupBox);
    Controls.Add(settingsPanel);
    Name = "EliminateResourcesGroundForm";
    Text = "消除资源（空白解析器）";
    Load += OnLoad;
    ((ISupportInitialize)imageWidthUpDown).EndInit();
    ((ISupportInitialize)imageHeightUpDown).EndInit();
    sourceGroupBox.ResumeLayout(false);
    sourceGroupBox.PerformLayout();
    ((ISupportInitialize)rangeEndUpDown).EndInit();
    ((ISupportInitialize)rangeStartUpDown).EndInit();
    previewGroupBox.ResumeLayout(false);
    previewGroupBox.PerformLayout();
    ((ISupportInitialize)previewPictureBox).EndInit();
    ((ISupportInitialize)previewIndexUpDown).EndInit();
    ((ISupportInitialize)contrastUpDown).EndInit();
    ((ISupportInitialize)offsetXUpDown).EndInit();
    ((ISupportInitialize)offsetYUpDown).EndInit();
    settingsPanel.ResumeLayout(false);
    settingsPanel.PerformLayout();
    ResumeLayout(false);
    PerformLayout();
  }

  /// <summary>
  /// Only the chars radio is subscribed. Both radios share the group box, so this fires when either
  /// one is chosen. It recomputes the index limits before redrawing the preview.
  /// </summary>
  private void OnFontCharsInputModeChanged(object sender, EventArgs e)
  {
    charsTextBox.Enabled = charsRadioButton.Checked;
    OnImageCountChanged(sender, e);
    UpdatePreview();
  }

  /// <summary>
  /// Text edits change the code count, so the limits are updated before the preview reads the
  /// index.
  /// </summary>
  private void OnDialTextChanged(object sender, EventArgs e)
  {
    OnImageCountChanged(sender, e);
    UpdatePreview();
  }

  /// <summary>
  /// Only switches how the range boxes display and accept values; the stored codes stay the same
  /// numbers.
  /// </summary>
  private void OnFontCharsHexmodeChanged(object sender, EventArgs e) => rangeStartUpDown.Hexadecimal = rangeEndUpDown.Hexadecimal = hexCheckBox.Checked;

  /// <summary>
  /// Transparency is offered only for the third format (PNG). Clearing the box also fires
  /// OnTransparentChanged, which re-enables the back color, and OnSettingChanged.
  /// </summary>
  private void OnOutputImageFormatChanged(object sender, EventArgs e)
  {
    transparentCheckBox.Enabled = imageFormatComboBox.SelectedIndex == 2;
    if (!transparentCheckBox.Enabled) transparentCheckBox.Checked = false;
  }

  private void OnTransparentChanged(object sender, EventArgs e) => backColorButton.Enabled = !transparentCheckBox.Checked;

  /// <summary>
  /// A cancelled dialog keeps the old color. Otherwise the swatch is repainted in place, and that
  /// pixel becomes the new fore color for the preview.
  /// </summary>
  private void OnForeColorPick(object sender, EventArgs e)
  {
    if (colorDialog.ShowDialog() != DialogResult.OK) return;
    DrawColorIcon(foreColorImage, colorDialog.Color);
    UpdatePreview();
  }

  private void OnBackColorPick(object sender, EventArgs e)
  {
    if (colorDialog.ShowDialog() != DialogResult.OK) return;
    DrawColorIcon(backColorImage, colorDialog.Color);
    UpdatePreview();
  }

  /// <summary>
  /// Contrast only affects the GDI+ antialiased path.
  /// </summary>
  private void OnFontImageAntialiasChanged(object sender, EventArgs e) => contrastUpDown.Enabled = antialiasCheckBox.Checked;

  /// <summary>
  /// Only a confirmed selection replaces the folder text.
  /// </summary>
  private void OnExportFolderBrowse(object sender, EventArgs e)
  {
    if (folderBrowserDialog.ShowDialog() == DialogResult.OK) outputFolderTextBox.Text = folderBrowserDialog.SelectedPath;
  }
}
