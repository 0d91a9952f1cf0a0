/// <summary>
/// 定义中包含的一个文件（InclusionDB/include）。
/// </summary>
internal abstract class ChmInclusion
{
    protected ChmInclusion(string file)
    {
        File = file;
    }

    /// <summary>文件在词典包中的名字。</summary>
    public string File { get; }
}
