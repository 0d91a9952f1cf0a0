#region Imports

using System;
using System.IO;

#endregion Imports

/// <summary>
/// 文件路径的常用操作。
/// </summary>
internal static class FileHelper
{
    /// <summary>
    /// 判断两个路径是否指向同一文件（按完整路径，不分大小写）。
    /// </summary>
    public static bool PathEquals(string first, string second)
    {
        if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
        {
            return string.IsNullOrEmpty(first) && string.IsNullOrEmpty(second);
        }
        return string.Equals(Path.GetFullPath(first), Path.GetFullPath(second), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// 把文件夹与文件名合成路径。
    /// </summary>
    public static string Combine(string folder, string name) => Path.Combine(folder, name);
}
