#region Imports

using System.IO;
using System.IO.Compression;

#endregion Imports

/// <summary>
/// 压缩包（ZIP）中的一个条目：名称、大小、校验值、标志、修改时间与数据流。
/// </summary>
internal sealed class ZipEntry
{
    /// <summary>条目名称。</summary>
    public string Name { get; set; }

    /// <summary>解压后的长度。</summary>
    public long Length { get; set; }

    /// <summary>压缩后的长度。</summary>
    public long CompressedLength { get; set; }

    /// <summary>压缩方法：0 不压缩，8 Deflate。</summary>
    public int Method { get; set; }

    /// <summary>CRC-32 校验值。</summary>
    public uint Crc { get; set; }

    /// <summary>通用标志位（1 加密，8 校验值写在数据之后）。</summary>
    public int Flags { get; set; }

    /// <summary>DOS 格式的修改时间。</summary>
    public int ModifiedTime { get; set; }

    /// <summary>位于条目数据开头的流。</summary>
    public Stream DataStream { get; set; }

    /// <summary>加密头（12 字节）。</summary>
    public byte[] Header { get; set; }

    /// <summary>
    /// 打开条目的解压数据。
    /// </summary>
    public Stream CreateInputStream()
    {
        var data = new byte[CompressedLength];
        ReadFully(DataStream, data);
        Stream stream = new MemoryStream(data, false);
        return Method == 8 ? new DeflateStream(stream, CompressionMode.Decompress) : stream;
    }

    /// <summary>
    /// 从流中读满缓冲区；流提前结束时抛出 EndOfStreamException。
    /// </summary>
    public static void ReadFully(Stream stream, byte[] buffer)
    {
        int offset = 0;
        while (offset < buffer.Length)
        {
            int count = stream.Read(buffer, offset, buffer.Length - offset);
            if (count <= 0)
            {
                throw new EndOfStreamException();
            }
            offset += count;
        }
    }
}
