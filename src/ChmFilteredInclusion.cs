#region Imports

using System.IO;

#endregion Imports

/// <summary>
/// 带筛选规则的文件：一个筛选器。file_rules 列出它选中的字，exclude 为 true 时反过来选其余的字；
/// 文件本身是筛选器的说明页。
/// </summary>
internal sealed class ChmFilteredInclusion : ChmInclusion, ItemFilter<bool>
{
    private readonly bool exclude;
    private readonly int[] codes;

    public ChmFilteredInclusion(string file, string exclude, string rules) : base(file)
    {
        this.exclude = ValueConverter.ParseBool(exclude, false);
        codes = CharCodes.FromText(rules);
    }

    /// <summary>筛选器的名称：文件名（不含扩展名）。</summary>
    public string GetName() => Path.GetFileNameWithoutExtension(File);

    public bool Evaluate(int codePoint) => (System.Array.IndexOf(codes, codePoint) >= 0) != exclude;
}
