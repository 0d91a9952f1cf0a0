#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 自定义转换表：每组以一个源字为首，组内的规则给出它要转成的目标字。
/// 带词语的规则只在文字读得出其中一个词语时适用，不带词语的规则总是适用；转换时先于字符表匹配。
/// 表的内容与 .tpt 文件格式见 CharacterMap.Symbols.cs。
/// </summary>
public sealed partial class CharacterMap
{
    private List<SymbolGroup> groups = new List<SymbolGroup>();

    private readonly Dictionary<int, SymbolGroup> groupsByCode = new Dictionary<int, SymbolGroup>();

    private string path;

    /// <summary>
    /// 清空规则。
    /// </summary>
    public void Clear() => TTags(new List<SymbolGroup>());

    /// <summary>
    /// 读入一个 .tpt 表，并记下它是当前使用的表。
    /// </summary>
    public void Load(string path)
    {
        this.path = path;
        TTags(SymbolGroup.Deserialize(path));
    }

    /// <summary>
    /// 换上一组规则。
    /// </summary>
    public void TTags(List<SymbolGroup> groups)
    {
        this.groups = groups;
        groupsByCode.Clear();
        foreach (SymbolGroup group in groups)
        {
            groupsByCode[group.Tag] = group;
        }
    }

    /// <summary>
    /// 当前使用的表的路径。
    /// </summary>
    public string TTags() => path;

    /// <summary>
    /// 是否有以这个字为首的组。
    /// </summary>
    public bool Contains(int code) => groupsByCode.ContainsKey(code);

    /// <summary>
    /// 这个字在表中可以转成的各字。
    /// </summary>
    public IEnumerable<int> GetMappings(int code)
    {
        if (groupsByCode.TryGetValue(code, out SymbolGroup group))
        {
            foreach (SymbolEntry entry in group.TagItems)
            {
                yield return entry.Tag;
            }
        }
    }

    /// <summary>
    /// 为 codes[index] 上的字 code 找适用的规则：先找读得出的词语（词语不早于上次匹配的结束处开始），
    /// 再找不带词语的规则。没有时返回 Text 为 null 的结果。
    /// </summary>
    public MapEntry Match(int code, int[] codes, int index, int lastEnd)
    {
        if (!groupsByCode.TryGetValue(code, out SymbolGroup group))
        {
            return new MapEntry();
        }
        foreach (SymbolEntry entry in group.TagItems)
        {
            foreach (SymbolCode word in entry.Codes)
            {
                int[] wordCodes = CharCodes.ToCodePoints(word.UsingTag);
                for (int k = 0; k < wordCodes.Length; k++)
                {
                    if ((wordCodes[k] == code || wordCodes[k] == entry.Tag) && index - k >= lastEnd
                        && ReadsAt(wordCodes, codes, index - k, k, code, entry.Tag))
                    {
                        return new MapEntry(CharCodes.ToText(entry.Tag), true, new MapWord(wordCodes));
                    }
                }
            }
        }
        foreach (SymbolEntry entry in group.TagItems)
        {
            if (entry.Codes.Count == 0)
            {
                return new MapEntry(CharCodes.ToText(entry.Tag), false, new MapWord(new[] { code }));
            }
        }
        return new MapEntry();
    }

    /// <summary>
    /// 文字从 start 起是否读作这个词语；词语中第 at 个字可以写作源字或目标字。
    /// </summary>
    private static bool ReadsAt(int[] word, int[] codes, int start, int at, int code, int target)
    {
        if (start + word.Length > codes.Length)
        {
            return false;
        }
        for (int k = 0; k < word.Length; k++)
        {
            if (word[k] != codes[start + k] && !(k == at && (word[k] == code || word[k] == target)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 一次匹配的结果。
    /// </summary>
    public sealed class MapEntry
    {
        /// <summary>
        /// 没有匹配：Text 为 null。
        /// </summary>
        public MapEntry()
        {
        }

        public MapEntry(string text, bool isPhrase, MapWord source)
        {
            Text = text;
            IsPhrase = isPhrase;
            Source = source;
        }

        /// <summary>
        /// 转换后的文字。
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// 当前字之后一并转换掉的字数（本表的规则每次只换一个字，为 0）。
        /// </summary>
        public int ExtraLength { get; }

        /// <summary>
        /// 是否由词语匹配而来。
        /// </summary>
        public bool IsPhrase { get; }

        /// <summary>
        /// 匹配到的词语（或单字）。
        /// </summary>
        public MapWord Source { get; }
    }

    /// <summary>
    /// 匹配到的词语（或单字）的码点。
    /// </summary>
    public sealed class MapWord
    {
        private readonly int[] codes;

        public MapWord(int[] codes) => this.codes = codes;

        public string ToText() => CharCodes.FromCodePoints(codes);
    }
}
