#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 一个词典包对查找文字给出的词条：词典包的说明与各词条的值（按列）。
/// </summary>
internal sealed class EntryItem
{
    private readonly EntryDetails details;
    private readonly List<Token> tokens;

    public EntryItem(EntryDetails details, List<Token> tokens)
    {
        this.details = details;
        this.tokens = tokens;
    }

    public EntryDetails Details() => details;

    public IList<Token> Tokens() => tokens;
}
