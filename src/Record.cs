/// <summary>
/// 一个部首，以它的统一汉字表示；码 0xffff 表示没有部首。
/// </summary>
internal sealed class Record
{
    private readonly int code;

    private Record(int code)
    {
        this.code = code;
    }

    public static Record FromCode(int code) => new Record(code);

    /// <summary>
    /// 部首的码点。
    /// </summary>
    public int Value() => code;

    public override string ToString() => code == 0xffff ? string.Empty : char.ConvertFromUtf32(code);
}
