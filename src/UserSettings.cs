#region Imports

using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion Imports

/// <summary>
/// 工具窗体的显示方式：字表的排列方式。
/// </summary>
public class ProfileService
{
    private int sortMode;

    public int GetSortMode() => sortMode;

    public void SetSortMode(int value) => sortMode = value;
}

/// <summary>
/// 用户设置：排列方式、部件查字的选项、即时查询、字号与设置页的文字，以 XML 保存。
/// </summary>
public sealed class UserSettings : ProfileService, IXmlSerializable
{
    private const string RootName = "UserSettings";
    private int resultSortIndex;
    private int candidateSortIndex;
    private bool recursive = true;
    private bool includeSimilar = true;
    private bool includeVariants = true;
    private bool useUserIndex;
    private bool instantSearch = true;
    private int fontSize = 12;
    private readonly Dictionary<string, string> settings = new Dictionary<string, string>();

    public int GetResultSortIndex() => resultSortIndex;

    public void SetResultSortIndex(int value) => resultSortIndex = value;

    public int GetCandidateSortIndex() => candidateSortIndex;

    public void SetCandidateSortIndex(int value) => candidateSortIndex = value;

    public bool GetRecursive() => recursive;

    public bool GetIncludeSimilar() => includeSimilar;

    public bool GetIncludeVariants() => includeVariants;

    public bool GetUseUserIndex() => useUserIndex;

    public void SetUseUserIndex(bool value) => useUserIndex = value;

    /// <summary>
    /// 条件改变时是否立即查询。
    /// </summary>
    public bool IsInstantSearch() => instantSearch;

    /// <summary>
    /// 文字的字号（磅）。
    /// </summary>
    public int GetFontSize() => fontSize;

    /// <summary>
    /// 设置页按键保存的文字（如文件路径）；没有时为空串。
    /// </summary>
    public string GetSetting(string key) => settings.TryGetValue(key, out string value) ? value : string.Empty;

    public void SetSetting(string key, string value) => settings[key] = value;

    XmlSchema IXmlSerializable.GetSchema() => null;

    void IXmlSerializable.ReadXml(XmlReader reader)
    {
        XmlDocument document = new XmlDocument();
        document.Load(reader);
        XmlElement element = AttributeReader.FindSettingsElement(document, RootName);
        if (element == null)
            return;
        SetSortMode(AttributeReader.TryParseFunction(element, "SortMode", 0));
        resultSortIndex = AttributeReader.TryParseFunction(element, "ResultSortIndex", 0);
        candidateSortIndex = AttributeReader.TryParseFunction(element, "CandidateSortIndex", 0);
        recursive = AttributeReader.TryParseFunction(element, "Recursive", true);
        includeSimilar = AttributeReader.TryParseFunction(element, "IncludeSimilar", true);
        includeVariants = AttributeReader.TryParseFunction(element, "IncludeVariants", true);
        useUserIndex = AttributeReader.TryParseFunction(element, "UseUserIndex", false);
        instantSearch = AttributeReader.TryParseFunction(element, "InstantSearch", true);
        fontSize = AttributeReader.TryParseFunction(element, "FontSize", 12);
        foreach (XmlElement setting in element.SelectNodes("Setting"))
            settings[setting.GetAttribute("Key")] = setting.GetAttribute("Value");
    }

    void IXmlSerializable.WriteXml(XmlWriter writer)
    {
        writer.WriteStartElement(RootName);
        AttributeReader.TryWriteFunction(writer, "SortMode", GetSortMode(), 0);
        AttributeReader.TryWriteFunction(writer, "ResultSortIndex", resultSortIndex, 0);
        AttributeReader.TryWriteFunction(writer, "CandidateSortIndex", candidateSortIndex, 0);
        AttributeReader.TryWriteFunction(writer, "Recursive", recursive, true);
        AttributeReader.TryWriteFunction(writer, "IncludeSimilar", includeSimilar, true);
        AttributeReader.TryWriteFunction(writer, "IncludeVariants", includeVariants, true);
        AttributeReader.TryWriteFunction(writer, "UseUserIndex", useUserIndex, false);
        AttributeReader.TryWriteFunction(writer, "InstantSearch", instantSearch, true);
        AttributeReader.TryWriteFunction(writer, "FontSize", fontSize, 12);
        foreach (var setting in settings)
        {
            writer.WriteStartElement("Setting");
            writer.WriteAttributeString("Key", setting.Key);
            writer.WriteAttributeString("Value", setting.Value);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }
}
