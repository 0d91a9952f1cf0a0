#region Imports

using System;
using System.IO;
using System.IO.Compression;
using System.Text;

#endregion Imports

/// <summary>
/// 词典包（.qhp，zip 格式）中的系统文件。
/// </summary>
internal sealed class HtmlHelpSystem : IDisposable
{
    private readonly ZipArchive archive;

    /// <param name="path">词典包的路径。</param>
    /// <param name="encoding">没有标为 UTF-8 的条目名所用的编码。</param>
    public HtmlHelpSystem(string path, Encoding encoding)
    {
        archive = new ZipArchive(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read), ZipArchiveMode.Read, false, encoding);
    }

    /// <summary>
    /// 取得一个条目；没有时为 null。
    /// </summary>
    public Frame GetSystemFileInfo(string name)
    {
        ZipArchiveEntry entry = archive.GetEntry(name);
        if (entry == null)
            return null;
        return new Frame { Name = entry.FullName, Length = entry.Length, CompressedLength = entry.Length, DataStream = entry.Open() };
    }

    public void Dispose() => archive.Dispose();
}
