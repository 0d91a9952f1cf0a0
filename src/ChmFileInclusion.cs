/// <summary>
/// 包含的一个普通文件。
/// </summary>
internal sealed class ChmFileInclusion : ChmInclusion
{
    public ChmFileInclusion(string file) : base(file) { }
}
