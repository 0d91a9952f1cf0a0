#region Imports

using System;
using System.IO;
using System.Text;

#endregion Imports

/// <summary>
/// 资源加载器：词语查找的词表。
/// </summary>
internal static partial class ResourceLoader
{
    private static CjkIndexBuilder wordIndex;

    /// <summary>
    /// 词语查找的索引：由数据文件夹中的词表建立（第一次用到时）。
    /// </summary>
    public static CjkIndexBuilder GetWordIndex() =>
        wordIndex ?? (wordIndex = BuildWordIndex(ArchiveReader.DataDirectory + "words.txt"));

    /// <summary>
    /// 由词表（每行“词 词频”，# 起首为注释）建立索引；没有词表时索引为空。
    /// </summary>
    internal static CjkIndexBuilder BuildWordIndex(string path)
    {
        CjkIndexBuilder builder = new CjkIndexBuilder(new MemoryBuffer(), UnihanBlocks.GetMainBlocks());
        if (File.Exists(path))
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length == 0 || fields[0][0] == '#') continue;
                builder.SetSetting(fields[0], fields.Length > 1 ? ValueConverter.ParseIntOrDefault(fields[1], 0) : 0);
            }
        builder.Build();
        return builder;
    }
}
