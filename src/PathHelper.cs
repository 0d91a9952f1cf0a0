#region Imports

using System.IO;

#endregion Imports

/// <summary>
/// 路径的显示。
/// </summary>
internal static class PathHelper
{
    /// <summary>
    /// 取得路径中显示给用户的文件名部分。
    /// </summary>
    public static string GetDisplayName(string path) => Path.GetFileName(path);
}
