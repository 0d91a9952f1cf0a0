#region Imports

using System;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 按码位比较两个字符串是否相同，可忽略大小写。
/// </summary>
internal sealed class CodeComparer : IEqualityComparer<string>
{
    private readonly StringComparer comparer;

    /// <summary>
    /// 创建比较器。
    /// </summary>
    /// <param name="ignoreCase">是否忽略大小写。</param>
    public CodeComparer(bool ignoreCase = true)
    {
        comparer = ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;
    }

    public bool Equals(string x, string y) => comparer.Equals(x, y);

    public int GetHashCode(string obj) => comparer.GetHashCode(obj);
}
