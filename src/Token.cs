/// <summary>
/// 词条中的一个值：它所在的列（词典包的列序号）与文字。列为 SearchTerm 时是一个新的查找词。
/// </summary>
internal sealed class Token
{
    /// <summary>新查找词的“列”。</summary>
    public const byte SearchTerm = 254;

    private readonly byte column;
    private readonly string value;

    public Token(byte column, string value)
    {
        this.column = column;
        this.value = value;
    }

    public byte Column() => column;

    public string Value() => value;
}
