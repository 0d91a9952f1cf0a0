#region Imports

using System.Collections.Generic;
using System.IO;
using System.Xml.XPath;

#endregion Imports

/// <summary>
/// 词典包对一段查找文字给出的词条。查找词是整段文字，多于一个字时还有其中的每个汉字；
/// 每个使用中的词典包给出键列（primary，没有时为第一列）的值等于查找词的词条。
/// </summary>
internal sealed class CodePointData
{
    private readonly string searchText;
    private readonly List<EntryItem> entries = new List<EntryItem>();

    public CodePointData(string searchText)
    {
        this.searchText = searchText;
    }

    public string SearchText() => searchText;

    public IList<EntryItem> Entries() => entries;

    /// <summary>
    /// 在词典包中查找文字；没有词条的词典包不列出。
    /// </summary>
    public static CodePointData Find(string text, IEnumerable<EntryInfo> packages)
    {
        CodePointData data = new CodePointData(text);
        List<string> terms = new List<string>();
        if (!string.IsNullOrEmpty(text)) terms.Add(text);
        int[] codes = CharCodes.ToCodePoints(text ?? string.Empty);
        if (codes.Length > 1)
            foreach (int code in codes)
                if (UnihanBlocks.GetBlock(code) != Dict.UnihanBlock.NoneCjk && !terms.Contains(CharCodes.ToText(code)))
                    terms.Add(CharCodes.ToText(code));
        foreach (EntryInfo package in packages)
        {
            if (!package.IsEnabled()) continue;
            ProjectDefinition definition = package.Reader().GetDefinition();
            IList<ColumnInfo> columns = definition.Options.Columns;
            byte key = 0;
            for (int i = 0; i < columns.Count; i++)
                if (columns[i].IsKey) { key = (byte)i; break; }
            List<List<Token>> records = package.Reader().GetRecords();
            List<Token> tokens = new List<Token>();
            foreach (string term in terms)
            {
                List<List<Token>> found = records.FindAll(record => record.Exists(token => token.Column() == key && token.Value() == term));
                if (found.Count == 0) continue;
                tokens.Add(new Token(Token.SearchTerm, term));
                found.ForEach(tokens.AddRange);
            }
            if (tokens.Count > 0) data.entries.Add(new EntryItem(definition.Options, tokens));
        }
        return data;
    }

    /// <summary>
    /// 按词典包的提取规则读出它的全部词条。
    /// </summary>
    internal static List<List<Token>> ReadRecords(ArchiveReader reader, ProjectDefinition definition)
    {
        EvaluationContext context = new EvaluationContext();
        foreach (ChmInfoType collection in definition.Entries)
        {
            if (collection.Excluded || collection.Extraction.Element == null) continue;
            XPathNavigator navigator;
            using (Stream stream = reader.GetEntry(collection.Url).OpenStream())
            using (StreamReader text = new StreamReader(stream, collection.Encoding))
                navigator = new XPathDocument(text).CreateNavigator();
            foreach (QueryNode node in collection.Extraction.GetNodes())
            {
                node.ApplyTo(context, definition);
                node.ApplyTo(context, navigator);
            }
        }
        return context.GetRecords();
    }
}
