/// <summary>
/// CRC-32 的逐字节更新（多项式 0xEDB88320，不做首尾取反），用于 ZIP 传统加密的密钥。
/// </summary>
internal sealed class Crc32
{
    private static readonly uint[] table = CreateTable();

    private static uint[] CreateTable()
    {
        var values = new uint[256];
        for (uint n = 0; n < 256; n++)
        {
            uint c = n;
            for (int k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            values[n] = c;
        }
        return values;
    }

    /// <summary>
    /// 用一个字节更新校验值。
    /// </summary>
    /// <param name="crc">原校验值。</param>
    /// <param name="value">字节。</param>
    /// <returns>新校验值。</returns>
    public int Update(int crc, byte value)
    {
        return (int)(table[(crc ^ value) & 0xff] ^ ((uint)crc >> 8));
    }
}
