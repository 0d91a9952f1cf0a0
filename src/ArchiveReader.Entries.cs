#region Imports

using System;
using System.IO;
using System.IO.Compression;

#endregion Imports

/// <summary>
/// 档案包读取器：数据包是 zip 文件，按名字取得其中的条目。
/// </summary>
public sealed partial class ArchiveReader
{
    /// <summary>
    /// 数据文件夹：程序所在文件夹下的 data，以分隔符结尾。
    /// </summary>
    public static readonly string DataDirectory =
        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.Get(1483877063)) + Path.DirectorySeparatorChar;

    private readonly ZipArchive archive;
    private Stream baseStream;
    private string path;
    private bool ownsStream;
    private bool disposed;
    private bool modified;
    private bool readOnly = true;
    private int entryCount;
    private long dataLength;

    /// <summary>
    /// 在流上打开数据包。
    /// </summary>
    /// <param name="stream">zip 数据。</param>
    /// <param name="version">数据包格式版本（zip 包不用它）。</param>
    public ArchiveReader(Stream stream, int version)
    {
        archive = new ZipArchive(stream, ZipArchiveMode.Read, true);
        entryCount = archive.Entries.Count;
        dataLength = stream.Length;
    }

    private void SetPath(string value) => path = value;

    private void SetStream(Stream value) => baseStream = value;

    /// <summary>
    /// 数据包的完整路径。
    /// </summary>
    public string GetPath() => path;

    /// <summary>
    /// 取得条目；没有这个条目时抛出 FileNotFoundException。
    /// </summary>
    /// <param name="name">条目名。</param>
    public Entry GetEntry(string name)
    {
        ZipArchiveEntry entry = archive.GetEntry(name);
        if (entry == null)
            throw new FileNotFoundException(StringTable.Get(1483877048) + name, path);
        return new Entry(entry);
    }

    private void Flush()
    {
        baseStream.Flush();
    }

    public void Dispose()
    {
        archive.Dispose();
        Dispose(true);
    }

    /// <summary>
    /// 数据包中的一个条目。
    /// </summary>
    public sealed class Entry
    {
        private readonly ZipArchiveEntry entry;

        internal Entry(ZipArchiveEntry entry)
        {
            this.entry = entry;
        }

        /// <summary>
        /// 打开条目内容的流。
        /// </summary>
        public Stream OpenStream() => entry.Open();

        /// <summary>
        /// 读出条目的全部字节。
        /// </summary>
        public byte[] ReadAllBytes()
        {
            using (Stream stream = entry.Open())
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
