/// <summary>
/// 词典包具有的功能（ArchiveReader.HasFeature）。
/// </summary>
public enum Feature
{
    /// <summary>定义带有筛选器（有 exclude 与 file_rules 的 include）。</summary>
    Filters = 2,

    /// <summary>词条按字索引（定义有 &lt;Index&gt;）：窗口标题称“字典”。</summary>
    Index = 88
}
