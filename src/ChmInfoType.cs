#region Imports

using System.Collections.Generic;
using System.Text;

#endregion Imports

/// <summary>
/// 定义中的一个 &lt;InfoType&gt;：词条文件、语言、编码、提取方式与排序条件。
/// </summary>
internal sealed class ChmInfoType
{
    /// <param name="url">词条文件在词典包中的名字。</param>
    public ChmInfoType(string url)
    {
        Url = url;
        SortCriteria = new List<SortCriterion>();
    }

    public string Url { get; }

    /// <summary>查询时不用（exclude 属性）。</summary>
    public bool Excluded { get; set; }

    /// <summary>语言（lang 属性）。</summary>
    public string Language { get; set; }

    /// <summary>词条文件的编码（codepage 属性）。</summary>
    public Encoding Encoding { get; set; }

    /// <summary>提取方式。</summary>
    public ChmExpression Extraction { get; set; }

    /// <summary>排序条件。</summary>
    public List<SortCriterion> SortCriteria { get; }
}
