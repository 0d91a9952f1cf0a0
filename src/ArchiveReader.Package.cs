#region Imports

using System.Collections.Generic;
using System.Xml;

#endregion Imports

/// <summary>
/// 档案包读取器的词典包部分：词典包（.qhp）的定义、说明与功能。
/// </summary>
public sealed partial class ArchiveReader : ISystemFile
{
    private ProjectDefinition definition;
    private List<List<Token>> records;

    string ISystemFile.FullPath => path;

    /// <summary>
    /// 词典包的定义（第一次用到时读出）；定义不是正确的 XML 时抛出 ProjectException。
    /// </summary>
    internal ProjectDefinition GetDefinition()
    {
        if (definition == null)
        {
            ProjectDefinition loaded;
            try
            {
                loaded = ProjectDefinition.Load(path);
            }
            catch (XmlException ex)
            {
                throw new ProjectException(ex.Message, this);
            }
            EntryDetails details = loaded.Options;
            if (!string.IsNullOrEmpty(details.IconName))
                details.SetIconData(GetEntry(details.IconName).ReadAllBytes());
            definition = loaded;
        }
        return definition;
    }

    /// <summary>
    /// 词典包的全部词条（第一次用到时按提取规则读出）。
    /// </summary>
    internal List<List<Token>> GetRecords() => records ?? (records = CodePointData.ReadRecords(this, GetDefinition()));

    /// <summary>
    /// 词典包的说明。
    /// </summary>
    public EntryDetails GetDetails() => GetDefinition().Options;

    /// <summary>
    /// 词典包是否具有一项功能。
    /// </summary>
    public bool HasFeature(Feature feature)
    {
        if (feature == Feature.Filters)
            return GetDefinition().Resources.Exists(resource => resource is ChmFilteredInclusion);
        if (feature == Feature.Index)
            return GetDefinition().Entries.Exists(entry => entry.Extraction is ChmIndexExpression);
        return false;
    }
}
