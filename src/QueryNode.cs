/*
 * Three independent groups of code live here. CjkIndexBuilder keeps a word store and a segment
 * table and builds an index from CJK code points to the offsets of words that contain them; a
 * repeated character is recorded under a separate variant key. QueryNode parses rule elements from
 * an XML definition into a tree of XPath-driven nodes, and applying that tree to a document adds
 * column values to records in an EvaluationContext. TextUtil holds standalone string helpers for
 * blank checks, escaping, character filtering, code-point parsing and substring extraction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;

internal sealed partial class CjkIndexBuilder : IStateSource {
    /// <summary>
    /// Shared reader for every lookup: each read first seeks to a bucket offset inside the source
    /// given by sourceId, so calls move one common position.
    /// </summary>
    private DataReader context;
    /// <summary>
    /// Maps a code-point key to a bucket whose offset marks where that code's stored lists begin in
    /// the reader.
    /// </summary>
    private SegmentIndex entryTable;
    /// <summary>
    /// Word store; in Build each word's bucket offset becomes the value indexed under the word's
    /// characters.
    /// </summary>
    private WordStore settingsStore;
    /// <summary>
    /// Source passed to every Seek; only the state constructor sets it, so the ranges constructor
    /// leaves it at 0.
    /// </summary>
    private int sourceId;
    private int lastCount;
    private int maxCount;

    /// <summary>
    /// Starts a fresh builder whose segment table covers the given Unicode ranges.
    /// </summary>
    internal CjkIndexBuilder(DataReader reader, ICollection<UnicodeRange> ranges) {
        context = reader;
        settingsStore = new WordStore(reader);
        entryTable = new SegmentIndex(reader, ranges);
    }

    /// <summary>
    /// Restores a builder from saved state items; tags 24, 32 and 33 match the ones SaveState
    /// writes.
    /// </summary>
    internal CjkIndexBuilder(DataReader reader, IList<StateItem> items) {
        context = reader;
        settingsStore = new WordStore(reader);
        settingsStore.Load(TlvHelper.GetValue<IList<StateItem>>(items, 24));
        entryTable = new SegmentIndex(reader, TlvHelper.GetValue<IList<StateItem>>(items, 32));
        sourceId = TlvHelper.GetValue<int>(items, 33);
    }

    public int GetCount() => settingsStore.GetCount();

    internal CostBucket GetSettingEntry(string key) => settingsStore.Get(key);

    internal void SetSetting(string key, int value) => settingsStore.Set(key, value);

    /// <summary>
    /// Finds the code's bucket, seeks to its offset and reads the first int stored there; a code
    /// with no bucket gives 0 without touching the reader.
    /// </summary>
    internal int MeasureEntry(int code) {
        CostBucket bucket = entryTable.Find(code);
        if (bucket == null) return 0;
        context.Seek(sourceId, bucket.GetOffset());
        return context.ReadInt();
    }

    /// <summary>
    /// Sorts the code array in place, drops non-CJK codes and emits one entry per distinct code.
    /// When includeVariants is set, a second occurrence adds one variant-1 entry for that code.
    /// Example: sorted CJK codes a, a, a, b give a, a(variant 1), b; the third a is skipped because
    /// the last entry is already variant 1.
    /// </summary>
    private static CodePointEntry[] BuildRanges(CodeSequence sequence, bool includeVariants) {
        int[] codes = sequence.GetCodes();
        int count = codes.Length;
        Array.Sort(codes);
        CodePointEntry[] entries = new CodePointEntry[count];
        if (count > 0) {
            int previous = -1;
            int last = -1;
            for (int index = 0; index < count; index++) {
                int code = codes[index];
                // The plain conversion is compared as variant 0 below, so the first occurrence
                // always produces the base entry.
                if (UnihanBlocks.GetBlock(code) == Dict.UnihanBlock.NoneCjk) continue;
                if (code != previous) {
                    previous = code;
                    entries[++last] = (CodePointEntry)previous;
                } else if (includeVariants && entries[last].GetVariant() == 0) {
                    entries[++last] = new CodePointEntry(1, previous);
                }
            }
            // last now holds the number of filled slots; the array is cut to that size, which is 0
            // when every code was dropped.
            if (++last < count) Array.Resize(ref entries, last);
        }
        return entries;
    }

    /// <summary>
    /// For each entry, builds a fresh list of indices from that code's stored list. When either
    /// flag is set, it also appends the lists of related codes under the same variant. Indices are
    /// appended as found, without removing duplicates.
    /// </summary>
    private List<int>[] BuildSearchLists(CodePointEntry[] entries, bool withPrimaryVariants, bool withSecondaryVariants) {
        int count = entries.Length;
        List<int>[] lists = new List<int>[count];
        // Shared fallback for codes with no bucket, so AddRange and the List constructor never
        // receive null.
        IList<int> empty = new int[0];
        // Flags are OR-ed: Both for primary variants, Lateral for secondary, and 0 when neither is
        // requested.
        ByteMode mode = (withPrimaryVariants ? ByteMode.Both : 0) | (withSecondaryVariants ? ByteMode.Lateral : 0);
        for (int index = 0; index < count; index++) {
            List<int> list = lists[index] = new List<int>(GetEntryIndices(entries[index]) ?? empty);
            if (!(withPrimaryVariants || withSecondaryVariants)) continue;
            ICollection<int> related = ResourceLoader.GetRelatedCodes(entries[index].GetCode(), mode);
            if (related == null) continue;
            foreach (int code in related) {
                // The code itself is skipped because its own list is already in the result.
                if (code == entries[index].GetCode()) continue;
                list.AddRange(GetEntryIndices(new CodePointEntry(entries[index].GetVariant(), code)) ?? empty);
            }
        }
        return lists;
    }

    /// <summary>
    /// Reads the list stored at the code's bucket offset: variant 0 takes the first list, and any
    /// other variant reads past it and takes the next one. Returns null when the code has no
    /// bucket.
    /// </summary>
    private IList<int> GetEntryIndices(CodePointEntry entry) {
        CostBucket bucket = entryTable.Find(entry.GetCode());
        if (bucket == null) return null;
        context.Seek(sourceId, bucket.GetOffset());
        if (entry.GetVariant() == 0) return context.ReadList();
        context.ReadList();
        return context.ReadNextList();
    }

    /// <summary>
    /// Indexes a word's value under each character it contains. Words shorter than two code points
    /// and codes outside the covered blocks are skipped. A character seen again in the same word
    /// finds the value already under its plain key, so the value goes under the variant-1 key
    /// instead. Example: a word with one character three times and value 7 puts 7 under the plain
    /// key, then under the variant key, and the third time changes nothing.
    /// </summary>
    private void IndexWord(Dictionary<int, List<int>> index, int value, string word) {
        int[] codes = CharCodes.ToCodePoints(word);
        if (codes.Length < 2) return;
        foreach (int code in codes) {
            if (UnihanBlocks.ToRelativeIndex(code) == -1) continue;
            CodePointEntry entry = (CodePointEntry)code;
            List<int> values;
            if (!index.TryGetValue(entry.GetKey(), out values)) {
                index[entry.GetKey()] = new List<int> { value };
            } else if (!values.Contains(value)) {
                values.Add(value);
            } else {
                entry = new CodePointEntry(1, code);
                if (!index.TryGetValue(entry.GetKey(), out values)) index[entry.GetKey()] = new List<int> { value };
                else if (!values.Contains(value)) values.Add(value);
            }
        }
    }

    /// <summary>
    /// Prepares and normalizes the store first, so the offsets used as index values are final. It
    /// then indexes every word by its offset, writes the postings, and finishes the segment table
    /// last.
    /// </summary>
    public void Build() {
        settingsStore.Prepare(true);
        settingsStore.Normalize();
        var index = new Dictionary<int, List<int>>();
        foreach (KeyValuePair<string, CostBucket> pair in settingsStore.GetEntries())
            IndexWord(index, pair.Value.GetOffset(), pair.Key);
        WritePostings(index);
        entryTable.Finish();
    }

    /// <summary>
    /// Writes the three tags the state constructor reads back: the word store, the segment table
    /// and the source id.
    /// </summary>
    void IStateSource.SaveState(IList<StateItem> items) {
        CollectionHelper.AddRange(items, new StateItem[] {
            new StateItem(24, (IStateSource)settingsStore),
            new StateItem(32, (IStateSource)entryTable),
            new StateItem(33, sourceId)
        });
    }
}

/// <summary>
/// Filter whose Accepts returns true for every item, null included.
/// </summary>
internal class AcceptAllFilter : FilterBase {
    public AcceptAllFilter() { }

    public virtual bool Accepts(object item) => true;
}

/// <summary>
/// Base of the rule tree. It holds one compiled XPath expression and an optional list of child
/// nodes, and its default ApplyTo just runs the children in order.
/// </summary>
internal abstract class QueryNode {
    private XPathExpression expression;
    private List<QueryNode> children;

    protected QueryNode() { }

    protected QueryNode(XmlElement element, string attributeName) {
        this.LoadExpression(element, attributeName);
    }

    public XPathExpression GetExpression() => expression;

    protected void SetExpression(XPathExpression value) => expression = value;

    public List<QueryNode> GetChildren() => children;

    private void SetChildren(List<QueryNode> value) => children = value;

    /// <summary>
    /// Builds nodes from the matching child elements, choosing the node type by element name.
    /// Elements with other names are skipped along with their descendants. A node gets a child list
    /// only when its element has matching children; otherwise the list stays null, which the
    /// ApplyTo overloads treat as empty.
    /// </summary>
    public static void ParseNodes(IList<ColumnInfo> columns, XmlElement parent, IList<QueryNode> nodes) {
        foreach (XmlElement element in parent.SelectNodes(StringTable.Get(1483919910))) {
            string name = element.Name;
            QueryNode node;
            if (name == StringTable.Get(1483914125)) node = new NodeSetNode(element, StringTable.Get(1483909989));
            else if (name == StringTable.Get(1483914412)) node = new ValueNode(element, StringTable.Get(1483914325));
            else if (name == StringTable.Get(1483916186)) node = new BooleanNode(element, StringTable.Get(1483908450));
            else if (name == StringTable.Get(1483914543)) node = new TemplateNode(element, columns);
            else if (name == StringTable.Get(1483914735)) node = new XslTransformNode(element, StringTable.Get(1483909989), columns);
            else continue;
            nodes.Add(node);
            if (element.SelectSingleNode(StringTable.Get(1483919910)) != null) {
                node.SetChildren(new List<QueryNode>());
                ParseNodes(columns, element, node.GetChildren());
            }
        }
    }

    /// <summary>
    /// Compiles the attribute's expression, falling back to a default expression when the attribute
    /// is missing or empty. A result type of Error throws directly, and compile failures are
    /// rethrown as XsltException naming the element, the attribute and the parser message.
    /// </summary>
    protected void LoadExpression(XmlElement element, string attributeName) {
        try {
            string value = element.GetAttribute(attributeName);
            this.SetExpression(XPathExpression.Compile(string.IsNullOrEmpty(value) ? StringTable.Get(1483921652) : value));
            if (this.GetExpression().ReturnType == XPathResultType.Error)
                throw new XsltException(StringTable.Get(1483890372) + this.GetExpression().Expression);
        } catch (XPathException ex) {
            throw new XsltException(StringTable.Get(1483890343) + element.Name + StringTable.Get(1483890348) + attributeName + StringTable.Get(1483890353) + ex.Message, ex);
        }
    }

    /// <summary>
    /// Passes the project to each child, which lets nodes such as the stylesheet node load
    /// resources before evaluation; does nothing without children.
    /// </summary>
    internal virtual void ApplyTo(EvaluationContext context, ProjectDefinition project) {
        if (CollectionHelper.IsNullOrEmpty(GetChildren())) return;
        foreach (QueryNode child in GetChildren()) child.ApplyTo(context, project);
    }

    /// <summary>
    /// Evaluates each child against the same navigator, in list order; does nothing without
    /// children.
    /// </summary>
    internal virtual void ApplyTo(EvaluationContext context, XPathNavigator navigator) {
        if (CollectionHelper.IsNullOrEmpty(GetChildren())) return;
        foreach (QueryNode child in GetChildren()) child.ApplyTo(context, navigator);
    }

    /// <summary>
    /// Rule node that runs an XSLT stylesheet on each selected node and reads column values from
    /// the result. It must be prepared through the project overload before evaluation.
    /// </summary>
    private sealed class XslTransformNode : QueryNode {
        private string stylesheetName;
        private System.Xml.Xsl.XslCompiledTransform transform;
        private IDictionary<string, byte> columnIndexes;

        /// <summary>
        /// Requires a node-set expression and a non-empty stylesheet attribute, whose name is the
        /// same string as the element name. Columns map to 0-based positions; a duplicate column
        /// name makes Dictionary.Add throw, and the byte cast wraps past 255.
        /// </summary>
        public XslTransformNode(XmlElement element, string attributeName, IList<ColumnInfo> columns) : base(element, attributeName) {
            if (this.GetExpression().ReturnType != XPathResultType.NodeSet)
                throw new XsltException(StringTable.Get(1483890130) + element.GetAttribute(attributeName));
            stylesheetName = element.GetAttribute(StringTable.Get(1483914735));
            if (string.IsNullOrEmpty(stylesheetName)) throw new XsltException(StringTable.Get(1483890109));
            columnIndexes = new Dictionary<string, byte>(columns.Count);
            int index = -1;
            foreach (ColumnInfo column in columns) columnIndexes.Add(column.GetName(), (byte)++index);
        }

        /// <summary>
        /// Stylesheets are compiled with both the document() function and embedded script disabled.
        /// </summary>
        private static readonly System.Xml.Xsl.XsltSettings xsltSettings = new System.Xml.Xsl.XsltSettings(false, false);
        private static readonly DefaultResolver resolver = new DefaultResolver();
        private static readonly TextExtractor textExtractor = new TextExtractor();

        // 读入样式表：词典包（.qhp）中的条目，或定义文件旁的文件
        internal override void ApplyTo(EvaluationContext context, ProjectDefinition project) {
            if (transform == null) {
                var loaded = new System.Xml.Xsl.XslCompiledTransform();
                // A null XmlResolver keeps the reader from fetching external resources referenced
                // by the stylesheet.
                var settings = new XmlReaderSettings { XmlResolver = null };
                if (string.IsNullOrEmpty(project.EntryName)) {
                    using (XmlReader reader = XmlReader.Create(project.ResolvePath(stylesheetName), settings)) loaded.Load(reader, xsltSettings, resolver);
                } else {
                    using (var system = new ZipReader(project.FilePath, Encoding.Default)) {
                        ZipEntry file = system.GetEntry(stylesheetName) ?? throw new XsltException("词典包中没有样式表：" + stylesheetName);
                        using (System.IO.Stream stream = file.CreateInputStream())
                        using (XmlReader reader = XmlReader.Create(stream, settings)) loaded.Load(reader, xsltSettings, resolver);
                    }
                }
                transform = loaded;
            }
            base.ApplyTo(context, project);
        }

        // 每个节点经样式表变换为一条词条：结果中以列名为名的元素是该列的值
        internal override void ApplyTo(EvaluationContext context, XPathNavigator navigator) {
            // Nothing is produced until the project overload has loaded the stylesheet.
            if (transform == null) return;
            XPathNodeIterator nodes = navigator.Select(GetExpression());
            while (nodes.MoveNext()) {
                var output = new System.IO.StringWriter(CultureInfo.InvariantCulture);
                // Each node is transformed in isolation: its subtree becomes a standalone
                // document.
                transform.Transform(new XPathDocument(nodes.Current.ReadSubtree()), null, output);
                string text = output.ToString();
                // Removes a leading XML declaration so the fragment reader below receives only
                // content.
                if (text.StartsWith("<?xml", StringComparison.Ordinal)) text = textExtractor.ExtractBetween(text, "?>", null);
                // The record is ended below only if this call began it, so nested nodes inside an
                // open record add to it instead.
                bool record = context.BeginRecord();
                using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(text), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment })) {
                    reader.MoveToContent();
                    while (!reader.EOF) {
                        byte column;
                        // Elements named after a column give their inner XML, trimmed, as that
                        // column's value, and ReadInnerXml moves past them. Any other node
                        // advances one step, so column elements nested inside other elements are
                        // still found.
                        if (reader.NodeType == XmlNodeType.Element && columnIndexes.TryGetValue(reader.Name, out column)) {
                            string value = reader.ReadInnerXml();
                            if (!TextUtil.IsBlank(value)) context.Add(column, value.Trim());
                        } else reader.Read();
                    }
                }
                // Children are evaluated against the original source node, not the transform
                // output, and before the record closes.
                base.ApplyTo(context, nodes.Current);
                if (record) context.EndRecord();
            }
        }
    }

    /// <summary>
    /// Rule node that runs its children once per node its node-set expression selects.
    /// </summary>
    private sealed class NodeSetNode : QueryNode {
        public NodeSetNode(XmlElement element, string attributeName) : base(element, attributeName) {
            if (this.GetExpression().ReturnType != XPathResultType.NodeSet)
                throw new XsltException(StringTable.Get(1483890130) + element.GetAttribute(attributeName));
        }

        // 每个节点上执行下级规则；在词条之外时每个节点是一条词条
        internal override void ApplyTo(EvaluationContext context, XPathNavigator navigator) {
            // Each selected node opens its own record when none is already open.
            XPathNodeIterator nodes = navigator.Select(GetExpression());
            while (nodes.MoveNext()) {
                bool record = context.BeginRecord();
                base.ApplyTo(context, nodes.Current);
                if (record) context.EndRecord();
            }
        }
    }

    /// <summary>
    /// Rule node that runs its children only when the expression's text is non-empty.
    /// </summary>
    private sealed class ValueNode : QueryNode {
        public ValueNode(XmlElement element, string attributeName) : base(element, attributeName) { }

        // 值不为空时执行下级规则
        internal override void ApplyTo(EvaluationContext context, XPathNavigator navigator) {
            if (EvaluateText(navigator).Length > 0) base.ApplyTo(context, navigator);
        }
    }

    // 表达式的文字：节点集为各节点的值相连
    protected string EvaluateText(XPathNavigator navigator) {
        // A non-node-set result is converted with the invariant culture, so the number 3 gives "3"
        // and true gives "True". Node values are joined with no separator, and an empty set gives
        // "".
        object result = navigator.Evaluate(GetExpression());
        XPathNodeIterator nodes = result as XPathNodeIterator;
        if (nodes == null) return Convert.ToString(result, CultureInfo.InvariantCulture);
        var builder = new StringBuilder();
        while (nodes.MoveNext()) builder.Append(nodes.Current.Value);
        return builder.ToString();
    }

    // 节点集表达式按排序条件排序后选出的节点
    protected XPathNodeIterator SelectSorted(XPathNavigator navigator, List<SortCriterion> sortCriteria) {
        XPathExpression expression = GetExpression();
        if (sortCriteria != null) {
            // The expression is cloned before sorts are added so the node's own compiled
            // expression stays unsorted for later calls.
            expression = expression.Clone();
            foreach (SortCriterion criterion in sortCriteria) criterion.AddSortTo(expression);
        }
        return navigator.Select(expression);
    }

    /// <summary>
    /// Rule node that adds values to one column, taken either from its own expression or from a
    /// sequence of text fragments.
    /// </summary>
    private sealed class TemplateNode : QueryNode {
        private List<SortCriterion> sortCriteria;
        private List<ChildNode> children;
        private byte mode;

        public TemplateNode(XmlElement element, IList<ColumnInfo> columns) {
            // The expression is optional here, unlike the other node types, so this constructor
            // does not call the base one that loads it.
            if (element.HasAttribute(StringTable.Get(1483908450))) this.LoadExpression(element, StringTable.Get(1483908450));
            // The target column is parsed from an attribute; the None value disables the node at
            // evaluation time.
            mode = (byte)ColumnIndexParser.Parse(columns, element.GetAttribute(StringTable.Get(1483921110)));
            var criteria = new List<SortCriterion>();
            SortCriteriaReader.Read(element, criteria);
            if (criteria.Count > 0) sortCriteria = criteria;
            // When an expression is present, fragment elements are ignored; without one, at least
            // one fragment is required.
            if (this.GetExpression() != null) return;
            XmlNodeList nodes = element.SelectNodes(StringTable.Get(1483890045));
            if (nodes.Count <= 0) throw new XsltException(StringTable.Get(1483890008));
            children = new List<ChildNode>();
            foreach (XmlElement child in nodes) {
                // Fragments with one element name are plain text pieces; the others read a
                // node-set attribute plus a name that is put in front of a non-empty value.
                if (child.Name == StringTable.Get(1483914955))
                    children.Add(new ChildNode(child, StringTable.Get(1483908450)));
                else
                    children.Add(new NamedChildNode(child, StringTable.Get(1483914125), child.GetAttribute(StringTable.Get(1483908739))));
            }
        }

        // 列的值：表达式的结果（节点集为每个节点一个值），或各下级片段相连；每一行为一个值
        internal override void ApplyTo(EvaluationContext context, XPathNavigator navigator) {
            // A node whose column could not be resolved adds nothing.
            if (mode == ColumnIndexParser.None) return;
            if (children != null) {
                var builder = new StringBuilder();
                foreach (ChildNode child in children) builder.Append(child.GetText(navigator));
                // Fragments are joined first, so line breaks inside the joined text still separate
                // values.
                AddLines(context, builder.ToString());
            } else if (GetExpression().ReturnType == XPathResultType.NodeSet) {
                XPathNodeIterator nodes = SelectSorted(navigator, sortCriteria);
                while (nodes.MoveNext()) AddLines(context, nodes.Current.Value);
            } else {
                AddLines(context, EvaluateText(navigator));
            }
        }

        /// <summary>
        /// Removes CR and LF at both ends, splits on the line-break strings and adds each non-blank
        /// piece, trimmed, as a separate value.
        /// </summary>
        private void AddLines(EvaluationContext context, string text) {
            foreach (string line in text.Trim(lineBreakChars).Split(lineBreaks, StringSplitOptions.None))
                if (!TextUtil.IsBlank(line)) context.Add(mode, line.Trim());
        }

        private static readonly char[] lineBreakChars = new char[] { '\r', '\n' };
        private static readonly string[] lineBreaks = new string[] { StringTable.Get(1483890423), StringTable.Get(1483906382), StringTable.Get(1483890428) };
    }

    /// <summary>
    /// Rule node that runs its children when a condition holds, or once per selected node when the
    /// expression selects nodes.
    /// </summary>
    private sealed class BooleanNode : QueryNode {
        private bool named;
        private string name;
        private List<SortCriterion> sortCriteria;

        public BooleanNode(XmlElement element, string attributeName) : base(element, attributeName) {
            var criteria = new List<SortCriterion>();
            SortCriteriaReader.Read(element, criteria);
            if (criteria.Count > 0) sortCriteria = criteria;
            // The flag defaults to false, and the name attribute is read only when the flag is
            // set.
            named = AttributeReader.GetBool(element, StringTable.Get(1483890030), false);
            if (named) name = element.GetAttribute(StringTable.Get(1483908739));
        }

        // 条件成立时执行下级规则；节点集为每个节点（按排序条件）执行一次
        internal override void ApplyTo(EvaluationContext context, XPathNavigator navigator) {
            if (GetExpression().ReturnType != XPathResultType.NodeSet) {
                // Convert.ToBoolean turns nonzero numbers into true and accepts only "True" or
                // "False" strings, in any case; any other string result throws FormatException.
                if (Convert.ToBoolean(navigator.Evaluate(GetExpression()), CultureInfo.InvariantCulture)) base.ApplyTo(context, navigator);
                return;
            }
            // An empty node set runs no children; otherwise they run once per node in sorted
            // order.
            XPathNodeIterator nodes = SelectSorted(navigator, sortCriteria);
            while (nodes.MoveNext()) base.ApplyTo(context, nodes.Current);
        }
    }

    /// <summary>
    /// One text fragment of a template node; its text is the plain expression text.
    /// </summary>
    private class ChildNode : QueryNode {
        public ChildNode(XmlElement element, string attributeName) : base(element, attributeName) { }

        // 片段的文字
        internal virtual string GetText(XPathNavigator navigator) => EvaluateText(navigator);
    }

    /// <summary>
    /// Fragment that puts its name in front of its text; for example, a name "n" and text "1" give
    /// "n1", while empty text stays empty.
    /// </summary>
    private sealed class NamedChildNode : ChildNode {
        private string name;

        public NamedChildNode(XmlElement element, string attributeName, string name) : base(element, attributeName) {
            this.name = name;
        }

        // 有值时在前面加上名字
        internal override string GetText(XPathNavigator navigator) {
            string text = base.GetText(navigator);
            return text.Length > 0 ? name + text : text;
        }
    }
}

[Marked]
internal static partial class TextUtil {
    /// <summary>
    /// Converter delegate created on the first SplitToBytes call and reused afterwards.
    /// </summary>
    private static Converter<string, byte> parseByteConverter;
    /// <summary>
    /// Pattern used by RemoveControlCharacters; matches are replaced with an empty string.
    /// </summary>
    public static readonly Regex controlCharPattern = new Regex(StringTable.Get(1483890595));
    private static readonly char[] byteSeparators = new char[] { ' ', ';', ',' };
    /// <summary>
    /// The same three line-break strings that template nodes split on.
    /// </summary>
    private static readonly string[] lineBreaks = new string[] { StringTable.Get(1483890423), StringTable.Get(1483906382), StringTable.Get(1483890428) };

    [Marked]
    public static bool IsBlank(string value) {
        if (value == null) return true;
        foreach (char c in value)
            if (!char.IsWhiteSpace(c)) return false;
        return true;
    }

    [Marked]
    public static string ThrowIfBlank(string value, string message) {
        if (IsBlank(value)) throw new ArgumentException(message);
        return value;
    }

    [Marked]
    public static string RemoveControlChars(string value) {
        int length = value.Length;
        char[] chars = new char[length];
        int count = 0;
        for (int index = 0; index < length; index++) {
            char c = value[index];
            if (c > 31) chars[count++] = c;
        }
        return count == 0 ? string.Empty : count == length ? value : new string(chars, 0, count);
    }

    /// <summary>
    /// Turns control characters other than tab, CR and LF, and the code units U+FFFE and U+FFFF,
    /// into spaces, keeping the length. The original instance is returned when nothing changes.
    /// </summary>
    public static string ReplaceInvalidChars(string value) {
        char[] chars = value.ToCharArray();
        bool changed = false;
        for (int index = 0; index < value.Length; index++) {
            char c = chars[index];
            bool valid = (!char.IsControl(c) || c == '\t' || c == '\r' || c == '\n')
                && (c <= '\uFFFD' || (c != '\uFFFF' && c != '\uFFFE' && c != '\uFFEF'));
            if (valid) continue;
            chars[index] = ' ';
            changed = true;
        }
        return changed ? new string(chars) : value;
    }

    [Marked]
    public static int CountOccurrences(string value, string search, bool ignoreCase) {
        if (string.IsNullOrEmpty(search) || string.IsNullOrEmpty(value)) return 0;
        StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        int position = 0;
        int count = 0;
        while ((position = value.IndexOf(search, position, comparison) + 1) != 0) count++;
        return count;
    }

    [Marked]
    public static string[] SplitLines(string value) {
        return value.Split(lineBreaks, StringSplitOptions.None);
    }

    [Marked]
    public static byte[] SplitToBytes(string value) {
        string[] parts = value.Split(byteSeparators, StringSplitOptions.RemoveEmptyEntries);
        if (parseByteConverter == null) parseByteConverter = ParseByte;
        return CollectionHelper.ConvertAll(parts, parseByteConverter);
    }

    public static string ParseUnicodeCodePoint(string value) {
        // Accepts "U+" or "U-", with either case of U, followed by hex digits; for example,
        // "U+4E00" parses the hex 4E00. Unparsable hex reaches CodeToText as -1.
        if (value == null || (value = value.Trim()).Length < 3) return null;
        char prefix = value[0];
        char sign = value[1];
        if (prefix != 'U' && prefix != 'u') return null;
        if (sign != '+' && sign != '-') return null;
        return CodeToText(ParseHexInt(value.Substring(2), -1));
    }

    public static string ParseHtmlCharRef(string value) {
        // Accepts "&#x...;" as hex, with a lowercase x only, and any other "&#...;" as decimal.
        // For "&#65;", the characters between "&#" and ";" give 65. "&#X41;" falls into the
        // decimal branch and fails as -1.
        if (value == null || (value = value.Trim()).Length < 4) return null;
        if (value[0] != '&' || value[1] != '#' || value[value.Length - 1] != ';') return null;
        if (value[2] == 'x') {
            return CodeToText(ParseHexInt(value.Substring(3, value.Length - 4), -1));
        } else {
            return CodeToText(ValueConverter.ParseIntOrDefault(value.Substring(2, value.Length - 3), -1));
        }
    }

    /// <summary>码点的文字：码点为 0 或有效时才有，否则为 null。</summary>
    private static string CodeToText(int code) => code == 0 || CharCodes.IsValidCode(code) ? char.ConvertFromUtf32(code) : null;

    [Marked]
    public static string Escape(string value) {
        return EscapeString(value, false);
    }

    [Marked]
    public static string EscapeString(string value, bool escapeQuotes) {
        if (string.IsNullOrEmpty(value)) return value;
        StringBuilder builder = null;
        int start = 0;
        int length = value.Length;
        for (int index = 0; index < length; index++) {
            string replacement = null;
            switch (value[index]) {
                case '\r':
                    replacement = StringTable.Get(1483890274);
                    break;
                case '\n':
                    replacement = StringTable.Get(1483890283);
                    break;
                case '\t':
                    replacement = StringTable.Get(1483890288);
                    break;
                case '\\':
                    if (index + 1 >= length) {
                        replacement = StringTable.Get(1483884932);
                    } else {
                        switch (value[index + 1]) {
                            case '\t':
                            case '\n':
                            case '\r':
                                replacement = StringTable.Get(1483884932);
                                break;
                        }
                    }
                    break;
                case '"':
                    if (escapeQuotes) replacement = StringTable.Get(1483890297);
                    break;
            }
            if (replacement == null) continue;
            if (builder == null) builder = new StringBuilder(length + 10);
            builder.Append(value, start, index - start);
            builder.Append(replacement);
            start = index + 1;
        }
        if (builder == null) return value;
        builder.Append(value, start, length - start);
        return builder.ToString();
    }

    [Marked]
    public static string UnescapeString(string value) {
        if (string.IsNullOrEmpty(value)) return value;
        StringBuilder builder = null;
        int start = 0;
        int code = -1;
        int length = value.Length;
        for (int index = 0; index < length; index++) {
            if (value[index] != '\\' || index + 1 >= length) continue;
            switch (value[index + 1]) {
                case '\\':
                    if (index + 2 < length) {
                        switch (value[index + 2]) {
                            case 'n':
                            case 'r':
                            case 't':
                                // Stepping onto the second backslash makes the loop skip it, so
                                // the following letter is not read as an escape.
                                index++;
                                break;
                            default:
                                code = '\\';
                                break;
                        }
                    } else if (index == 0 || value[index - 1] != '\\') {
                        code = '\\';
                    }
                    break;
                case 'r':
                    code = '\r';
                    break;
                case 'n':
                    code = '\n';
                    break;
                case 't':
                    code = '\t';
                    break;
            }
            if (code == -1) continue;
            if (builder == null) builder = new StringBuilder(length);
            builder.Append(value, start, index - start);
            builder.Append((char)code);
            // Skips the escape letter, and the next copy starts after it.
            index++;
            start = index + 1;
            // Reset so the next backslash is tested on its own.
            code = -1;
        }
        if (builder == null) return value;
        builder.Append(value, start, length - start);
        return builder.ToString();
    }

    [Marked]
    public static string RemoveControlCharacters(string value) {
        // Uses the regex pattern, which can differ from the fixed above-31 test in
        // RemoveControlChars.
        return controlCharPattern.Replace(value, string.Empty);
    }

    [Marked]
    public static string RemoveChars(string value, string chars) {
        if (chars.Length == 0) return value;
        var builder = new StringBuilder(value.Length);
        foreach (char c in value)
            if (chars.IndexOf(c) < 0) builder.Append(c);
        return builder.ToString();
    }

    [Marked]
    public static string KeepChars(string value, string chars) {
        if (chars.Length == 0) return value;
        var builder = new StringBuilder(value.Length);
        foreach (char c in value)
            if (chars.IndexOf(c) >= 0) builder.Append(c);
        return builder.ToString();
    }

    [Marked]
    public static int ParseHexInt(string value, int defaultValue) {
        int result;
        if (int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result)) return result;
        return defaultValue;
    }

    [Marked]
    public static string SubstringBefore(string value, string separator) {
        int index = value.IndexOf(separator, StringComparison.Ordinal);
        return index != -1 ? value.Substring(0, index) : string.Empty;
    }

    [Marked]
    public static string SubstringBeforeChar(string value, char separator) {
        int index = value.IndexOf(separator);
        return index != -1 ? value.Substring(0, index) : string.Empty;
    }

    [Marked]
    public static string SubstringAfter(string value, string separator) {
        int index = value.IndexOf(separator, StringComparison.Ordinal);
        return index != -1 ? value.Substring(index + separator.Length) : string.Empty;
    }

    [Marked]
    public static string SubstringAfterChar(string value, char separator) {
        int index = value.IndexOf(separator);
        return index != -1 ? value.Substring(index + 1) : string.Empty;
    }

    [Marked]
    public static string SafeSubstring(string value, int start, int length) {
        if (string.IsNullOrEmpty(value) || start >= value.Length) return string.Empty;
        if (start < 0) {
            length += start;
            start = 0;
        }
        if (length <= 0) return string.Empty;
        return value.Substring(start, start + length > value.Length ? value.Length - start : length);
    }

    /// <summary>
    /// Copies the first count characters into a new array of newLength, pinning both arrays for the
    /// native copy. The byte count is count &lt;&lt; 1 because each char is two bytes. It throws
    /// when count exceeds either length.
    /// </summary>
    private static unsafe char[] Resize(char[] source, int count, int newLength) {
        if (count > newLength || count > source.Length) throw new ArgumentOutOfRangeException();
        char[] result = new char[newLength];
        fixed (char* target = result, from = source) {
            NativeMemory.memcpy((byte*)target, (byte*)from, count << 1);
        }
        return result;
    }

    [Marked]
    public static string ReplaceAllPairs(string value, string[] search, string[] replacements) {
        return ReplaceAllPairs(value, search, replacements, 0);
    }

    /// <summary>
    /// Unparsable text gives 255, and the byte cast wraps values outside 0 to 255.
    /// </summary>
    private static byte ParseByte(string value) {
        return (byte)ValueConverter.ParseIntOrDefault(value, 255);
    }

    /// <summary>
    /// P/Invoke declarations for the C runtime's memcmp and memcpy, using the cdecl calling
    /// convention from msvcrt.dll.
    /// </summary>
    private sealed class NativeMemory {
        [DllImport("msvcrt.dll", EntryPoint = "memcmp", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int memcmp(byte* first, byte* second, int count);

        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int memcpy(byte* destination, byte* source, int count);
    }
}
