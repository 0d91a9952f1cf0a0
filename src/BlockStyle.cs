using System.Drawing;

/// <summary>
/// Pairs one Unihan block with the font name and text color used to draw its characters. The block
/// is fixed at construction because SetBlock is private, while the font and color stay settable.
/// </summary>
public sealed class BlockStyle
{
  private Dict.UnihanBlock scope;
  private string fontName;
  private Color extTextForeColor;

  /// <summary>
  /// 构造一个汉字编码范围和字体对应关系对象
  /// </summary>
  private BlockStyle()
  {
    // Leaves the block at the enum's default value and uses the system default font and window
    // text color.
    this.SetFontName(SystemFonts.DefaultFont.Name);
    this.SetColor(SystemColors.WindowText);
  }

  /// <summary>
  /// 构造一个汉字编码范围和字体对应关系对象
  /// </summary>
  /// <param name="scope">指定范围</param>
  /// <param name="fontName">指定字体名称</param>
  /// <param name="color">指定区块对应的字符颜色</param>
  public BlockStyle(Dict.UnihanBlock scope, string fontName, Color color)
  {
    this.SetBlock(scope);
    this.SetFontName(fontName);
    this.SetColor(color);
  }

  /// <summary>
  /// 获得汉字编码范围
  /// </summary>
  /// <returns>汉字编码范围</returns>
  public Dict.UnihanBlock Block()
  {
    return scope;
  }

  /// <summary>
  /// 设置汉字编码范围
  /// </summary>
  /// <param name="value">指定范围</param>
  private void SetBlock(Dict.UnihanBlock value)
  {
    scope = value; 
  }

  /// <summary>
  /// 取得字体名称
  /// </summary>
  /// <returns>字体名称</returns>
  public string FontName()
  {
    return fontName;
  }

  /// <summary>
  /// 设置字体名称
  /// </summary>
  /// <param name="value">指定字体名称</param>
  public void SetFontName(string value)
  {
     fontName = value; 
  }

  /// <summary>
  /// 取得区块对应的字符颜色
  /// </summary>
  /// <returns>区块对应的字符颜色</returns>
  public Color Color()
  {
    return extTextForeColor;
  }

  /// <summary>
  /// 设置区块对应的字符颜色
  /// </summary>
  /// <param name="value">指定区块对应的字符颜色</param>
  public void SetColor(Color value)
  {
     extTextForeColor = value;
  }
}
