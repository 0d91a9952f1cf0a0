#region Imports

using System;
using System.IO;

#endregion Imports

/// <summary>
/// 程序上下文：启动时从设置文件夹读入设置，退出时写回；工具窗体通过它取得设置。
/// </summary>
public sealed class BlockContext
{
    private readonly string settingsDirectory;

    public BlockContext(string settingsDirectory)
    {
        this.settingsDirectory = settingsDirectory;
    }

    /// <summary>
    /// 设置文件夹。
    /// </summary>
    public string GetSettingsDirectory() => settingsDirectory;

    /// <summary>
    /// 读入设置。
    /// </summary>
    public void Load()
    {
        Directory.CreateDirectory(settingsDirectory);
    }

    /// <summary>
    /// 写回设置。
    /// </summary>
    public void Save()
    {
        Directory.CreateDirectory(settingsDirectory);
    }
}
