#region Imports

using System.Xml;

#endregion Imports

/// <summary>
/// 一组文件（&lt;InfoType path=".."&gt;）：文件名本身就是词条，没有规则。
/// </summary>
internal sealed class ChmFileListExpression : ChmExpression
{
    public ChmFileListExpression(XmlElement element) : base(null, null)
    {
        Path = element.GetAttribute("path");
    }

    /// <summary>文件所在的文件夹（词典包中的路径）。</summary>
    public string Path { get; }
}
