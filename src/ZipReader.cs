#region Imports

using System;
using System.IO;
using System.IO.Compression;
using System.Text;

#endregion Imports

/// <summary>
/// 读取 zip 文件（如词典包 .qhp）中的条目。
/// </summary>
internal sealed class ZipReader : IDisposable
{
    private readonly ZipArchive archive;

    /// <param name="path">词典包的路径。</param>
    /// <param name="encoding">没有标为 UTF-8 的条目名所用的编码。</param>
    public ZipReader(string path, Encoding encoding)
    {
        archive = new ZipArchive(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read), ZipArchiveMode.Read, false, encoding);
    }

    /// <summary>
    /// 取得一个条目；没有时为 null。
    /// </summary>
    public ZipEntry GetEntry(string name)
    {
        ZipArchiveEntry entry = archive.GetEntry(name);
        if (entry == null)
            return null;
        return new ZipEntry { Name = entry.FullName, Length = entry.Length, CompressedLength = entry.Length, DataStream = entry.Open() };
    }

    public void Dispose() => archive.Dispose();
}
