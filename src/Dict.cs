/// <summary>
/// 字典的公共定义。
/// </summary>
public static class Dict
{
    /// <summary>
    /// 汉字所在的 Unicode 区块。成员名称写在字体设置文件中，须保持不变。
    /// </summary>
    public enum UnihanBlock
    {
        /// <summary>非中日韩汉字。</summary>
        NoneCjk,

        /// <summary>中日韩统一表意文字。</summary>
        UnifiedCjk,

        /// <summary>扩展 A 区。</summary>
        ExtA,

        /// <summary>扩展 B 区。</summary>
        ExtB,

        /// <summary>扩展 C 区。</summary>
        ExtC,

        /// <summary>扩展 D 区。</summary>
        ExtD,

        /// <summary>兼容表意文字。</summary>
        Compatible,

        /// <summary>兼容表意文字补充。</summary>
        ExtCompatible
    }
}
