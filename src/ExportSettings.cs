#region Imports

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion Imports

/// <summary>
/// 字形导出的设置：字符、字体、颜色、透明、抗锯齿、图片尺寸与位移、输出文件夹与格式，以 XML 保存。
/// </summary>
public sealed class ExportSettings : IXmlSerializable
{
    private const string RootName = "ExportSettings";
    private IEnumerable<int> codes = new int[0];
    private string fontName = SystemFonts.DefaultFont.Name;
    private Color foreColor = Color.Black;
    private Color backColor = Color.White;
    private bool transparent;
    private bool antialias = true;
    private Size imageSize = new Size(64, 64);
    private Point offset;
    private string folder = string.Empty;
    private bool firstFont;
    private bool hex = true;
    private string extension = StringTable.Get(1483917157);
    private int fontSize;
    private byte contrast = 4;

    /// <summary>要导出的字符编码。</summary>
    public IEnumerable<int> GetCodes() => codes;

    public void SetCodes(IEnumerable<int> value) => codes = value;

    /// <summary>字体名。</summary>
    public string GetFontName() => fontName;

    public void SetFontName(string value) => fontName = value;

    /// <summary>文字颜色。</summary>
    public Color GetForeColor() => foreColor;

    public void SetForeColor(Color value) => foreColor = value;

    /// <summary>背景色。</summary>
    public Color GetBackColor() => backColor;

    public void SetBackColor(Color value) => backColor = value;

    /// <summary>背景是否透明。</summary>
    public bool IsTransparent() => transparent;

    public void SetTransparent(bool value) => transparent = value;

    /// <summary>是否抗锯齿。</summary>
    public bool IsAntialias() => antialias;

    public void SetAntialias(bool value) => antialias = value;

    /// <summary>图片尺寸。</summary>
    public Size GetImageSize() => imageSize;

    public void SetImageSize(Size value) => imageSize = value;

    /// <summary>文字位移。</summary>
    public Point GetOffset() => offset;

    public void SetOffset(Point value) => offset = value;

    /// <summary>输出文件夹。</summary>
    public string GetFolder() => folder;

    public void SetFolder(string value) => folder = value;

    /// <summary>是否选了字体列表的第一项。</summary>
    public bool IsFirstFont() => firstFont;

    public void SetFirstFont(bool value) => firstFont = value;

    /// <summary>文件名是否用十六进制编码。</summary>
    public bool IsHex() => hex;

    public void SetHex(bool value) => hex = value;

    /// <summary>图片的扩展名（bmp、jpg、png）。</summary>
    public string GetExtension() => extension;

    public void SetExtension(string value) => extension = value;

    /// <summary>字号（像素），0 为按图片高度自动。</summary>
    public int GetFontSize() => fontSize;

    public void SetFontSize(int value) => fontSize = value;

    /// <summary>抗锯齿文字的对比度（0–12）。</summary>
    public byte GetContrast() => contrast;

    public void SetContrast(byte value) => contrast = value;

    /// <summary>
    /// 扩展名对应的图片格式。
    /// </summary>
    public ImageFormat GetImageFormat()
    {
        if (extension == StringTable.Get(1483917193))
            return ImageFormat.Bmp;
        return extension == StringTable.Get(1483917215) ? ImageFormat.Jpeg : ImageFormat.Png;
    }

    /// <summary>
    /// 导出图片的像素格式：透明背景要有 alpha 通道。
    /// </summary>
    public PixelFormat GetPixelFormat() => transparent ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb;

    XmlSchema IXmlSerializable.GetSchema() => null;

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
        XmlDocument document = new XmlDocument();
        document.Load(reader);
        XmlElement element = AttributeReader.FindSettingsElement(document, RootName);
        if (element == null)
            return;
        fontName = AttributeReader.TryParseFunction(element, "Font", SystemFonts.DefaultFont.Name);
        foreColor = Color.FromArgb(AttributeReader.TryParseFunction(element, "ForeColor", Color.Black.ToArgb()));
        backColor = Color.FromArgb(AttributeReader.TryParseFunction(element, "BackColor", Color.White.ToArgb()));
        transparent = AttributeReader.TryParseFunction(element, "Transparent", false);
        antialias = AttributeReader.TryParseFunction(element, "Antialias", true);
        imageSize = new Size(AttributeReader.TryParseFunction(element, "Width", 64), AttributeReader.TryParseFunction(element, "Height", 64));
        offset = new Point(AttributeReader.TryParseFunction(element, "OffsetX", 0), AttributeReader.TryParseFunction(element, "OffsetY", 0));
        folder = AttributeReader.TryParseFunction(element, "Folder", string.Empty);
        hex = AttributeReader.TryParseFunction(element, "Hex", true);
        extension = AttributeReader.TryParseFunction(element, "Extension", StringTable.Get(1483917157));
        fontSize = AttributeReader.TryParseFunction(element, "FontSize", 0);
        contrast = AttributeReader.TryParseFunction(element, "Contrast", (byte)4);
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement(RootName);
        AttributeReader.TryWriteFunction(writer, "Font", fontName, SystemFonts.DefaultFont.Name);
        AttributeReader.TryWriteFunction(writer, "ForeColor", foreColor.ToArgb(), Color.Black.ToArgb());
        AttributeReader.TryWriteFunction(writer, "BackColor", backColor.ToArgb(), Color.White.ToArgb());
        AttributeReader.TryWriteFunction(writer, "Transparent", transparent, false);
        AttributeReader.TryWriteFunction(writer, "Antialias", antialias, true);
        AttributeReader.TryWriteFunction(writer, "Width", imageSize.Width, 64);
        AttributeReader.TryWriteFunction(writer, "Height", imageSize.Height, 64);
        AttributeReader.TryWriteFunction(writer, "OffsetX", offset.X, 0);
        AttributeReader.TryWriteFunction(writer, "OffsetY", offset.Y, 0);
        AttributeReader.TryWriteFunction(writer, "Folder", folder, string.Empty);
        AttributeReader.TryWriteFunction(writer, "Hex", hex, true);
        AttributeReader.TryWriteFunction(writer, "Extension", extension, StringTable.Get(1483917157));
        AttributeReader.TryWriteFunction(writer, "FontSize", fontSize, 0);
        AttributeReader.TryWriteFunction(writer, "Contrast", contrast, (byte)4);
        writer.WriteEndElement();
    }
}
