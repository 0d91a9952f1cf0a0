#region Imports

using System.Text;

#endregion Imports

/// <summary>
/// 密码文字的编码：每个字符一个字节（ISO-8859-1）。
/// </summary>
internal static class TextEncoding
{
    private static readonly Encoding encoding = Encoding.GetEncoding(28591);

    /// <summary>
    /// 把文字编码为字节。
    /// </summary>
    public static byte[] GetBytes(string text) => encoding.GetBytes(text);
}
