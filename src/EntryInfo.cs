#region Imports

using System;
using System.Collections.Generic;
using System.IO;

#endregion Imports

/// <summary>
/// 一个安装的词典包：数据文件夹中的一个 .qhp 文件，查询时是否使用它，以及它的筛选器。
/// </summary>
public sealed class EntryInfo
{
    private readonly string path;
    private ArchiveReader reader;
    private bool enabled = true;
    private List<ItemFilter<bool>> filters;

    public EntryInfo(string path)
    {
        this.path = path;
    }

    /// <summary>
    /// 词典包文件的路径。
    /// </summary>
    public string FilePath => path;

    /// <summary>
    /// 文件夹中安装的词典包（*.qhp），按文件名排列。
    /// </summary>
    public static List<EntryInfo> FindAll(string directory)
    {
        List<EntryInfo> packages = new List<EntryInfo>();
        if (Directory.Exists(directory))
        {
            string[] files = Directory.GetFiles(directory, "*.qhp");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
                packages.Add(new EntryInfo(file));
        }
        return packages;
    }

    /// <summary>
    /// 词典包的读取器（第一次用到时打开）。
    /// </summary>
    public ArchiveReader Reader()
    {
        if (reader == null)
            reader = ArchiveReader.OpenArchive(path);
        return reader;
    }

    /// <summary>
    /// 查询时是否使用这个词典包。
    /// </summary>
    public bool IsEnabled() => enabled;

    public void SetEnabled(bool value) => enabled = value;

    /// <summary>
    /// 词典包的筛选器。
    /// </summary>
    internal List<ItemFilter<bool>> Filters()
    {
        if (filters == null)
        {
            filters = new List<ItemFilter<bool>>();
            foreach (ChmInclusion resource in Reader().GetDefinition().Resources)
                if (resource is ChmFilteredInclusion filter)
                    filters.Add(filter);
        }
        return filters;
    }
}
