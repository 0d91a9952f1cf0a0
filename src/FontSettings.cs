/*
 * Holds display settings for a character panel and round-trips them through XML under a
 * TripleCodePanelScheme element. The settings are a hover-voice flag, font sizes, word wrap, a
 * position mode, a text colour and a per-Unihan-block list of font and colour. The constructor
 * builds the block list from installed fonts: for each block it takes the first installed name
 * from a preference list, falling back to the system default font. ReadXml then overrides values
 * from a saved element, matching block entries by Scope, and WriteXml emits the same attribute and
 * child names. FindStyle returns a block's entry, or a shared dark-gray non-CJK style when none
 * matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[DesignTimeVisible(false)]
public sealed class FontSettings : DefaultPropertyNotifer, System.Xml.Serialization.IXmlSerializable
{
  bool playVoice;
  int fontSize;
  bool usePersonalFont;
  bool wordWrap;
  /// <summary>
  /// Read and written through FontName/SetFontName and persisted as the MoreChecked attribute.
  /// </summary>
  string moreChecked;
  PositionMode positionMode;
  Color extTextForeColor;
  /// <summary>
  /// One style per block, rebuilt by InitializeStyles and updated in place by ReadXml.
  /// </summary>
  List<BlockStyle> tripleFonts = new List<BlockStyle>();
  /// <summary>
  /// Returned by FindStyle for any block without an entry. Since this one instance is shared,
  /// changing it affects every such lookup.
  /// </summary>
  BlockStyle defaultFonts = new BlockStyle(
    Dict.UnihanBlock.NoneCjk,
    SystemFonts.DefaultFont.Name,
    System.Drawing.Color.DarkGray);
  /// <summary>
  /// 14 is also the reset value used by the size setters and the default when reading XML.
  /// </summary>
  private int personalTextFontSize = 14;
  private int hanZiTextFontSize = 14;
  /// <summary>
  /// Kept within 10..2000 by SetPageScale, with 100 as both the start value and the reset value.
  /// </summary>
  private int pageScale = 100;

  /// <summary>
  /// 字符弹出模式配置类初始化
  /// </summary>
  public FontSettings()
  {
    // Building the style list enumerates installed system fonts, so each construction queries the
    // font collection.
    InitializeStyles();
    // Transparent is also the default that WriteXml passes for TextForeColor.
    SetTextForeColor(Color.Transparent);
  }

  /// <summary>
  /// 取得字符设置方案中汉字编码区间和字体的对应关系集
  /// </summary>
  /// <returns>汉字编码区间和字体的对应关系集</returns>
  public List<BlockStyle> GetBlockStyles()
  {
    // Returns the live list, so callers' edits change these settings directly.
    return tripleFonts;
  }

  /// <summary>
  /// 取得一个布尔值，指示鼠标悬停时是否播放语音
  /// </summary>
  /// <returns>true-播放，false-不播放</returns>
  public bool IsEnabled()
  {
    return playVoice;
  }

  /// <summary>
  /// 设置鼠标悬停时是否播放语音
  /// </summary>
  /// <param name="value">true-播放，false-不播放</param>
  public void SetEnabled(bool value)
  {
    playVoice = value;
  }

  /// <summary>
  /// 取得字体显示字号（保留）
  /// </summary>
  /// <returns>字体显示字号</returns>
  public int TextFontSize()
  {
    return fontSize;
  }

  /// <summary>
  /// 设置字体显示字号（保留）
  /// </summary>
  /// <param name="value">字体显示字号</param>
  public void SetTextFontSize(int value)
  {
    fontSize = value;
  }

  /// <summary>
  /// 取得一个布尔值，指示是否使用个人指定的字体来显示个人备注
  /// </summary>
  /// <returns>true-使用，false-不使用</returns>
  public bool UsesPersonalFont()
  {
    return usePersonalFont;
  }

  /// <summary>
  /// 设置是否使用个人指定的字体来显示个人备注
  /// </summary>
  /// <param name="value">true-使用，false-不使用</param>
  public void SetUsesPersonalFont(bool value)
  {
    usePersonalFont = value;
  }

  /// <summary>
  /// 取得一个布尔值，指示是否启动自动化行折叠
  /// </summary>
  /// <returns>true-启动，false-关闭</returns>
  public bool IsWordWrap()
  {
    return wordWrap;
  }

  /// <summary>
  /// 设置是否启动自动化行折叠
  /// </summary>
  /// <param name="value">true-启动，false-关闭</param>
  public void SetWordWrap(bool value)
  {
    wordWrap = value;
  }

  /// <summary>
  /// 取得标记选中的笔画筛选方式列 
  /// </summary>
  /// <returns>标记选中的笔画筛选方式列</returns>
  public string FontName()
  {
    return moreChecked;
  }

  /// <summary>
  /// 设置标记选中的笔画筛选方式列 
  /// </summary>
  /// <param name="value">标记选中的笔画筛选方式列</param>
  public void SetFontName(string value)
  {
    moreChecked = value;
  }

  /// <summary>
  /// 取得个人指定讹的字号（保留）
  /// </summary>
  /// <returns>个人指定讹的字号</returns>
  public int PersonalTextFontSize()
  {
    return personalTextFontSize;
  }

  /// <summary>
  /// 设置个人指定讹的字号（保留）
  /// </summary>
  /// <param name="value">个人指定讹的字号</param>
  public void SetPersonalTextFontSize(int value)
  {
    // Out-of-range values reset to 14 rather than clamping; for example, 72 becomes 14, not 64.
    if (value >= 8 && value <= 64)
      personalTextFontSize = value;
    else
      personalTextFontSize = 14;
  }

  public int HanZiTextFontSize()
  {
    return hanZiTextFontSize;
  }

  public void SetHanZiTextFontSize(int value)
  {
    // Same rule as the personal size: values outside 8..64 reset to 14.
    if (value >= 8 && value <= 64)
      hanZiTextFontSize = value;
    else
      hanZiTextFontSize = 14;
  }

  /// <summary>
  /// 取得字符设置方案中字体弹出显示位置模式
  /// </summary>
  /// <returns>字体弹出显示位置模式</returns>
  public PositionMode GetPositionMode()
  {
    return positionMode;
  }

  /// <summary>
  /// 设置字符设置方案中字体弹出显示位置模式
  /// </summary>
  /// <param name="value">字体弹出显示位置模式</param>
  public void SetPositionMode(PositionMode value)
  {
    positionMode = value;
  }

  /// <summary>
  /// 取得反馈修改次数参数
  /// </summary>
  /// <returns>反馈修改次数参数</returns>
  public int PageScale()
  {
    return pageScale;
  }

  /// <summary>
  /// 设置反馈修改次数参数
  /// </summary>
  /// <param name="value">反馈修改次数参数</param>
  public void SetPageScale(int value)
  {
    // Out-of-range values reset to 100; for example, both 5 and 3000 become 100.
    if (value < 10 || value > 2000)
      value = 100;

    pageScale = value;
  }

  /// <summary>
  /// 取得字形辅助代码行文本色
  /// </summary>
  /// <returns>字形辅助代码行文本色</returns>
  public Color TextForeColor()
  {
    return extTextForeColor;
  }

  /// <summary>
  /// 设置字形辅助代码行文本色
  /// </summary>
  /// <param name="value">字形辅助代码行文本色</param>
  public void SetTextForeColor(Color value)
  {
    extTextForeColor = value;
  }

  /// <summary>
  /// 取得序列化时使用的根元素名称
  /// </summary>
  /// <returns>根元素名称</returns>
  public string GetXmlRootName()
  {
    return "TripleCodePanelScheme";
  }

  /// <summary>
  /// 根据指定的汉字编码区间查找区间对应的字体默认集合
  /// </summary>
  /// <param name="scope">汉字编码区间</param>
  /// <returns>字体默认集合</returns>
  internal BlockStyle FindStyle(Dict.UnihanBlock scope)
  {
    // The first entry with the block wins, and a miss yields defaultFonts, so the result is never
    // null.
    BlockStyle scoping = GetBlockStyles().Find(
      delegate(BlockStyle tuple)
      {
        return tuple.Block() == scope;
      });

    return scoping ?? defaultFonts;
  }

  /// <summary>
  /// 根据配置方式设置为默认字符配置，其值来自Windows默认的默认字体取值
  /// </summary>
  internal void InitializeStyles()
  {
    FontFamily[] installedFonts;
    // Families is taken before the collection is disposed; later code reads only each family's
    // Name.
    using (System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection())
      installedFonts = fonts.Families;
    // Clearing first makes repeated calls replace the entries instead of appending. Entries are
    // added in this fixed order, which is also the order WriteXml writes them.
    tripleFonts.Clear();
    tripleFonts.AddRange(new BlockStyle[] 
    {
      new BlockStyle(Dict.UnihanBlock.UnifiedCjk, _DefaultTripleFontName("CJK Unified", installedFonts), Color.Black),
      new BlockStyle(Dict.UnihanBlock.ExtA, _DefaultTripleFontName("CJK Ext-A", installedFonts), Color.DarkBlue),
      new BlockStyle(Dict.UnihanBlock.ExtB, _DefaultTripleFontName("CJK Ext-B", installedFonts), Color.BlueViolet),
      new BlockStyle(Dict.UnihanBlock.ExtC, _DefaultTripleFontName("CJK Ext-C", installedFonts), Color.DarkCyan),
      new BlockStyle(Dict.UnihanBlock.ExtD, _DefaultTripleFontName("CJK Ext-D", installedFonts), Color.DarkGreen),
      new BlockStyle(Dict.UnihanBlock.Compatible, _DefaultTripleFontName("CJK Compatible", installedFonts), Color.DarkOrange),
      new BlockStyle(Dict.UnihanBlock.ExtCompatible, _DefaultTripleFontName("CJK Ext-Compatible", installedFonts), Color.DarkRed)});
  }

  /// <summary>
  /// 根据Windows默认字体的配置规则匹配可选的字体，字体列表中先后顺序就是字体优先级，因此靠前的字体优先选择
  /// </summary>
  /// <param name="editionScope">指定字体使用的字符范围Unicode版本</param>
  /// <param name="installedFonts">系统已安装的字体描述集合</param>
  /// <returns>符合条件的字体</returns>
  string _DefaultTripleFontName(string editionScope, FontFamily[] installedFonts)
  {
    string fontFamilyName = null;
    string[] supportFonts = null;
    // Keys must equal the strings passed by InitializeStyles. An unknown key leaves supportFonts
    // null, and the method returns the system default font name. Ext-C and Ext-D share one list.
    switch (editionScope)
    {
      case "CJK Unified":
        supportFonts = new string[]{ "微软雅黑", "SimSun", "華康標楷體W3", "方正姚体",
          "Kartika", "Sylfaen", "新細明體", "Arial Unicode MS" };
        break;
      case "CJK Ext-A":
        supportFonts = new string[]{ "微軟正黑體", "新細明體", "SimSun", "方正姚体", 
          "Sylfaen", "文鼎细上海宋", "MingLiU_HKSCS", "Kartika", "Arial Unicode MS" };
        break;
      case "CJK Ext-B":
        supportFonts = new string[]{ "方正超大字符集", "方正兰亭超细黑简体", "文鼎ＰＬ细上海宋", "微软雅黑",
          "SimSun", "MingLiU-ExtB", "文鼎ＰＬ简大黑", "MingLiU_HKSCS", "方正姚体", "Microsoft JhengHei" };
        break;
      case "CJK Ext-C":
      case "CJK Ext-D":
        supportFonts = new string[]{ "文鼎ＰＬ细上海宋", "文鼎ＰＬ简大黑", "Microsoft JhengHei" };
        break;
      case "CJK Compatible":
        supportFonts = new string[]{ "方正姚体", "MingLiU_HKSCS", "Microsoft JhengHei", "微軟正黑體",
          "華康標楷體W3", "MingLiU-ExtB" };
        break;
      case "CJK Ext-Compatible":
        supportFonts = new string[]{ "方正姚体" };
        break;
    }

    if (supportFonts != null)
      fontFamilyName = _DefaultFontMatch(supportFonts, installedFonts);

    // For example, "CJK Ext-Compatible" has a single candidate; if it is not installed, the result
    // is SystemFonts.DefaultFont.Name.
    return fontFamilyName ?? SystemFonts.DefaultFont.Name;
  }

  /// <summary>
  /// 根据字体配置规则匹配可选的字体，字体列表中先后顺序就是字体优先级，因此靠前的字体优先选择
  /// </summary>
  /// <param name="supportFonts">配置的先后优先级字体名称集</param>
  /// <param name="installedFonts">系统已安装的字体描述集合</param>
  /// <returns>成功匹配的合适字体名称，如果返回null表示不适用</returns>
  string _DefaultFontMatch(string[] supportFonts, FontFamily[] installedFonts)
  {
    // The outer search walks the preference order and the inner search checks installation by
    // exact, case-sensitive name. The first preferred name that is installed is returned, or null
    // if none is.
    return Array.Find<string>(supportFonts,
      delegate(string fontName)
      {
        return Array.Find<FontFamily>(installedFonts,
          delegate(FontFamily font)
          {
            return fontName == font.Name;
          }) != null;
      });
  }

  // System.Xml.Serialization.IXmlSerializable methods.

  /// <summary>设置方案的数据模型对象的架构描述，未使用</summary>
  System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
  {
    return null;
  }

  /// <summary>设置方案的数据模型对象序列化读取</summary>
  /// <param name="reader">连接到模型对象的读取器</param>
  void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
  {
    System.Xml.XmlDocument document = new System.Xml.XmlDocument();
    document.Load(reader);
    // With no such element, every setting keeps its current value.
    System.Xml.XmlElement tripleCodePanelScheme = AttributeReader.FindSettingsElement(document, "TripleCodePanelScheme");
    if (tripleCodePanelScheme == null)
      return;

    int fontSize;
    // A missing or unparsable number is skipped, leaving the current size.
    if (int.TryParse(tripleCodePanelScheme.GetAttribute("TextFontSize"), out fontSize))
      SetTextFontSize(fontSize);

    SetUsesPersonalFont(tripleCodePanelScheme.GetBooleanAttribute("UsePersonalFont", false));
    SetWordWrap(tripleCodePanelScheme.GetBooleanAttribute("WordWrap", false));
    // XmlElement.GetAttribute returns an empty string for a missing attribute, so the value is
    // then set to empty.
    SetFontName(tripleCodePanelScheme.GetAttribute("MoreChecked"));
    int foreColor;
    if (int.TryParse(tripleCodePanelScheme.GetAttribute("TextForeColor"), out foreColor))
      SetTextForeColor(System.Drawing.Color.FromArgb(foreColor));
    // The integer is cast to PositionMode without checking that it names a defined member.
    SetPositionMode((PositionMode)tripleCodePanelScheme.GetIntegerAttribute("PositionMode", 0));
    SetPersonalTextFontSize(tripleCodePanelScheme.GetIntegerAttribute("PersonalTextFontSize", 14));
    SetHanZiTextFontSize(tripleCodePanelScheme.GetIntegerAttribute("HanZiTextFontSize", 14));
    // fontSize is reused for ModificationTimes. Values below 10 are skipped here, and values above
    // 2000 are reset to 100 by SetPageScale.
    System.Xml.XmlElement scalingProperty = tripleCodePanelScheme.SelectSingleNode("ScalingProperty") as System.Xml.XmlElement;
    if (scalingProperty != null
      && int.TryParse(scalingProperty.GetAttribute("ModificationTimes"), out fontSize)
      && fontSize >= 10)
      SetPageScale(fontSize);

    foreach (System.Xml.XmlElement tripleFontForScope in tripleCodePanelScheme.SelectNodes("TripleFontForScope"))
    {
      // Enum.Parse throws on a missing or unknown Scope name, which stops the rest of the read.
      Dict.UnihanBlock scope = (Dict.UnihanBlock)Enum.Parse(typeof(Dict.UnihanBlock), tripleFontForScope.GetAttribute("Scope"));
      // A scope with no list entry resolves to defaultFonts, so its font and colour are written
      // into that shared default.
      BlockStyle scoping = FindStyle(scope);
      if (scoping != null)
      {
        // The font name is set even when the attribute is absent, in which case it becomes an
        // empty string.
        scoping.SetFontName(tripleFontForScope.GetAttribute("Font"));
        if (int.TryParse(tripleFontForScope.GetAttribute("ForeColor"), out foreColor))
          scoping.SetColor(System.Drawing.Color.FromArgb(foreColor));
      }
    }

    // The element variable is reused here to look up PlayVoice.
    scalingProperty = tripleCodePanelScheme.SelectSingleNode("PlayVoice") as System.Xml.XmlElement;
    if (scalingProperty != null)
      SetEnabled(scalingProperty.GetBooleanAttribute("MouseHover", false));
  }

  /// <summary>设置方案的数据模型对象序列化导出</summary>
  /// <param name="writer">连接到模型对象的写入器</param>
  void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
  {
    // Attribute and element names mirror those ReadXml looks for, so written output can be read
    // back.
    writer.WriteStartElement("TripleCodePanelScheme");
    writer.WriteIntegerAttribute("TextFontSize", TextFontSize(), 0);
    writer.WriteBooleanAttribute("UsePersonalFont", UsesPersonalFont(), false);
    writer.WriteBooleanAttribute("WordWrap", IsWordWrap(), false);
    writer.WriteAttributeString("MoreChecked", FontName());
    writer.WriteIntegerAttribute("PositionMode", (int)GetPositionMode());
    writer.WriteIntegerAttribute("PersonalTextFontSize", PersonalTextFontSize(), 14);
    writer.WriteIntegerAttribute("HanZiTextFontSize", HanZiTextFontSize(), 14);
    // Colours are stored as signed ARGB integers and restored by Color.FromArgb; for example,
    // Color.Black is written as -16777216.
    writer.WriteIntegerAttribute("TextForeColor", TextForeColor().ToArgb(), Color.Transparent.ToArgb());

    writer.WriteStartElement("ScalingProperty");
    // The field is written directly, always a value already normalised by SetPageScale.
    writer.WriteIntegerAttribute("ModificationTimes", pageScale, 100);
    writer.WriteEndElement();
    
    // Every list entry is written, including unchanged defaults; defaultFonts itself is not
    // written.
    foreach (BlockStyle tripleFont in tripleFonts)
    {
      writer.WriteStartElement("TripleFontForScope");
      writer.WriteAttributeString("Scope", tripleFont.Block().ToString());
      writer.WriteAttributeString("Font", tripleFont.FontName());
      writer.WriteAttributeString("ForeColor", tripleFont.Color().ToArgb().ToString());
      writer.WriteEndElement();
    }

    writer.WriteStartElement("PlayVoice");
    writer.WriteBooleanAttribute("MouseHover", IsEnabled(), false);
    writer.WriteEndElement();

    writer.WriteEndElement();
  }
}
