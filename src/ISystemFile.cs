/// <summary>
/// 项目中的一个文件。
/// </summary>
internal interface ISystemFile
{
    /// <summary>
    /// 文件的完整路径。
    /// </summary>
    string FullPath { get; }
}
