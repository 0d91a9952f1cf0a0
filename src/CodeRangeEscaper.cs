#region Imports

using System.Text;

#endregion Imports

/// <summary>
/// 码点范围：把落在一个或两个范围（首、末码点，含两端）内的字标为链接 [u+十进制码点|字]，其余原样。
/// </summary>
internal sealed class CodeRangeEscaper : TextEscaper
{
    private readonly int[] bounds;

    public CodeRangeEscaper(int first, int last)
    {
        bounds = new int[] { first, last };
    }

    public CodeRangeEscaper(int first, int last, int first2, int last2)
    {
        bounds = new int[] { first, last, first2, last2 };
    }

    public override string Escape(string name, string text)
    {
        var builder = new StringBuilder();
        foreach (int code in CharCodes.ToCodePoints(text))
        {
            string ch = CharCodes.ToText(code);
            builder.Append(Covers(code) ? StringTable.Get(1483912416) + ValueConverter.FormatInt(code) + StringTable.Get(1483912338) + ch + StringTable.Get(1483912347) : ch);
        }
        return builder.ToString();
    }

    private bool Covers(int code)
    {
        for (int k = 0; k < bounds.Length; k += 2)
        {
            if (code >= bounds[k] && code <= bounds[k + 1])
            {
                return true;
            }
        }
        return false;
    }

    public override string GetFormatName => StringTable.Get(1483896707) + string.Join(",", bounds);

    public override bool CanEscape => true;
}
