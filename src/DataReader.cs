#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

#endregion Imports

/// <summary>
/// 数据读写器：在流上读写小端序的 n 字节整数、变长计数、整数列表与字符串。
/// 数据文件与读取代码使用同一字节序（小端）。
/// </summary>
internal class DataReader : IDisposable
{
    private readonly Stream stream;
    private readonly Encoding encoding;

    public DataReader(Stream stream) : this(stream, Encoding.UTF8)
    {
    }

    public DataReader(Stream stream, Encoding encoding)
    {
        this.stream = stream;
        this.encoding = encoding;
    }

    /// <summary>
    /// 取得底层的流。
    /// </summary>
    public Stream GetStream() => stream;

    #region Read

    /// <summary>
    /// 读入 n 个字节组成的小端序无符号整数。
    /// </summary>
    /// <param name="n">字节数（1 至 4）。</param>
    public int ReadInt(int n)
    {
        int value = 0;
        for (int i = 0; i < n; i++)
        {
            int b = stream.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            value |= b << (8 * i);
        }
        return value;
    }

    /// <summary>
    /// 读入一个 4 字节整数。ReadInt32 是它的别名。
    /// </summary>
    public int ReadInt() => ReadInt(4);

    public int ReadInt32() => ReadInt();

    /// <summary>
    /// 读入变长计数：每字节低 7 位，最高位为 1 表示后面还有字节。
    /// </summary>
    public int ReadCount()
    {
        int value = 0;
        for (int shift = 0; ; shift += 7)
        {
            int b = ReadInt(1);
            value |= (b & 0x7F) << shift;
            if ((b & 0x80) == 0) return value;
        }
    }

    /// <summary>
    /// 读入字符串：字节数（变长计数）后接编码后的字节。
    /// </summary>
    public string ReadString()
    {
        byte[] bytes = new byte[ReadCount()];
        ZipEntry.ReadFully(stream, bytes);
        return encoding.GetString(bytes);
    }

    /// <summary>
    /// 读入整数列表：4 字节个数后接各 4 字节整数。ReadNextList 是它的别名。
    /// </summary>
    public IList<int> ReadList()
    {
        int[] list = new int[ReadInt()];
        for (int i = 0; i < list.Length; i++)
            list[i] = ReadInt();
        return list;
    }

    public IList<int> ReadNextList() => ReadList();

    #endregion Read

    #region Write

    /// <summary>
    /// 把整数写成 n 个字节（小端序）。
    /// </summary>
    public void WriteInt(int value, int n)
    {
        for (int i = 0; i < n; i++)
            stream.WriteByte((byte)(value >> (8 * i)));
    }

    /// <summary>
    /// 写入一个 4 字节整数。
    /// </summary>
    public void Write(int value) => WriteInt(value, 4);

    /// <summary>
    /// 写入字符串（与 ReadString 对应）。
    /// </summary>
    public void Write(string value)
    {
        byte[] bytes = encoding.GetBytes(value);
        for (uint n = (uint)bytes.Length; ; n >>= 7)
        {
            if (n < 0x80)
            {
                stream.WriteByte((byte)n);
                break;
            }
            stream.WriteByte((byte)(n | 0x80));
        }
        stream.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// 写入整数列表（与 ReadList 对应）。
    /// </summary>
    public void WriteList(List<int> list)
    {
        Write(list.Count);
        foreach (int value in list)
            Write(value);
    }

    /// <summary>
    /// 写入只有个数的列表（个数通常为 0，即空列表）。
    /// </summary>
    public void WriteListCount(int count) => Write(count);

    #endregion Write

    #region Position

    /// <summary>
    /// 在流尾开始一个新段，返回段号（段起点）。
    /// </summary>
    public int CreateId()
    {
        stream.Position = stream.Length;
        return (int)stream.Position;
    }

    /// <summary>
    /// 当前位置。
    /// </summary>
    public long GetPosition() => stream.Position;

    /// <summary>
    /// 移到段 id 中偏移 offset 处。
    /// </summary>
    public void Seek(int id, int offset)
    {
        stream.Position = (long)id + offset;
    }

    #endregion Position

    public void Dispose()
    {
        stream.Dispose();
    }
}
