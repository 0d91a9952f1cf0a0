using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Xunit;
using static TestHelpers;

public class MainLookupTests
{
    [Fact]
    public void LookupFindsWordsAndEntriesInShippedData()
    {
        using (LookupForm form = Program.CreateMainWindow(NewFolder()))
        {
            form.ShowLookup("日月", execute: true);
            Assert.Equal("日月", form.GetQueryText());
            Assert.Equal(new[] { "日月" }, form.GetWords());
            EntryItem entry = form.GetEntries().Entries().Single();
            Assert.Equal("说文解字", entry.Details().Id());
            Assert.Equal(new[] { "日", "月" }, entry.Tokens().Where(t => t.Column() == Token.SearchTerm).Select(t => t.Value()));
            Assert.Contains(entry.Tokens(), t => t.Column() == 3 && t.Value() == "闕也。大陰之精。象形。");

            form.ShowLookup("xyz", execute: true);
            Assert.Empty(form.GetWords());
            Assert.Empty(form.GetEntries().Entries());
        }
    }

    [Fact]
    public void ShowCharacterComputesItsData()
    {
        using (LookupForm form = Program.CreateMainWindow(NewFolder()))
        {
            form.ShowCharacter('馬', false);
            Assert.Equal("馬", form.GetQueryText());
            Assert.Equal("[u+39340|馬] 简体： [u+39532|马] 拼音： [py:ma3|mǎ] 粤拼： [jp:maa5|maa5]", form.GetCharacterText());
            Assert.Contains(form.GetEntries().Entries().Single().Tokens(), t => t.Column() == 3 && t.Value().StartsWith("怒也。"));
        }
    }

    [Fact]
    public void WordIndexRoutesAndScores()
    {
        string file = Path.Combine(NewFolder(), "words.txt");
        File.WriteAllLines(file, new[] { "# 测试", "臺乾發裡 5", "台干发里 9", "颱風 2", "檯子 1", "幹部 1", "頭髮 1", "中國 4", "中国 7", "日本 6", "本日 2", "日月 3" });
        CjkIndexBuilder index = ResourceLoader.BuildWordIndex(file);
        RouteOptions options = new RouteOptions();

        // 组合少时直接列出组合；4×3×3×2 个组合时求倒排表的交集
        Assert.Equal(new[] { "中國/4" }, index.GetRoutes(new CodeSequence("中国", false, options)).Select(r => r.GetText() + "/" + r.GetLabel()));
        Assert.Equal(new[] { "臺乾發裡/5" }, index.GetRoutes(new CodeSequence("台干发里", false, options)).Select(r => r.GetText() + "/" + r.GetLabel()));

        // 保存的状态还原出同样的索引
        List<StateItem> state = new List<StateItem>();
        ((IStateSource)index).SaveState(state);
        Assert.Equal(11, new CjkIndexBuilder(new MemoryBuffer(), state).GetCount());

        var scores = new Dictionary<string, Score>();
        index.ApplyScores(new CodeSequence("日本", false, options), scores);
        Assert.Equal(new[] { "日本", "本日" }, scores.OrderByDescending(p => p.Value.GetValue()).Select(p => p.Key));
        Assert.Equal(100, scores["日本"].GetValue());
        index.ApplyScores(new CodeSequence("日本", false, options), scores);
        Assert.Equal(110, scores["日本"].GetValue());

        options.SetRequiresHead(true);
        scores.Clear();
        index.ApplyScores(new CodeSequence("日本", false, options), scores);
        Assert.Equal(new[] { "日本" }, scores.Keys);
    }

    [Fact]
    public void QueryNodesExtractColumnValues()
    {
        var columns = new List<ColumnInfo> { new ColumnInfo("a", "g", "", ""), new ColumnInfo("b", "g", "", ""), new ColumnInfo("c", "g", "", "") };
        Func<string, List<QueryNode>> parse = xml =>
        {
            XmlDocument rules = new XmlDocument();
            rules.LoadXml("<r>" + xml + "</r>");
            var nodes = new List<QueryNode>();
            QueryNode.ParseNodes(columns, rules.DocumentElement, nodes);
            return nodes;
        };
        XPathNavigator entries = new XPathDocument(new StringReader(
            "<d><e k='甲' n='2'><s>1</s><s>2</s></e><e k='乙' n='1'><s>三&#10;四</s></e></d>")).CreateNavigator();
        var context = new EvaluationContext();
        foreach (QueryNode node in parse(
            "<select nodes='/d/e'><field column='a' xpath='@k'/><field column='b' xpath='s'><sort select='.' order='descending'/></field>"
            + "<if xpath='@n &gt; 1'><field column='c'><text xpath=\"'n='\"/><part select='@n' name='#'/></field></if>"
            + "<value of='@none'><field column='c' xpath='@k'/></value></select>"))
            node.ApplyTo(context, entries);
        Assert.Equal(new[] { "0=甲 1=2 1=1 2=n=#2", "0=乙 1=三 1=四" },
            context.GetRecords().Select(r => string.Join(" ", r.Select(t => t.Column() + "=" + t.Value()))));

        // 样式表规则：定义文件旁的样式表把每个节点变换为以列名为名的元素
        string folder = NewFolder();
        File.WriteAllText(Path.Combine(folder, "t.xsl"), "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>"
            + "<xsl:template match='e'><a><xsl:value-of select='@k'/></a><c>n<xsl:value-of select='@n'/></c></xsl:template></xsl:stylesheet>");
        File.WriteAllText(Path.Combine(folder, "d.qhc"), "<Dictionary file='t'><Columns><Column key='a'/><Column key='b'/><Column key='c'/></Columns>"
            + "<InfoType url='e.xml'><Index><xslt nodes='/d/e' xslt='t.xsl'/></Index></InfoType></Dictionary>");
        ProjectDefinition project = ProjectDefinition.Load(Path.Combine(folder, "d.qhc"));
        context = new EvaluationContext();
        foreach (QueryNode node in project.Entries[0].Extraction.GetNodes())
        {
            node.ApplyTo(context, project);
            node.ApplyTo(context, entries);
        }
        Assert.Equal(new[] { "0=甲 2=n2", "0=乙 2=n1" }, context.GetRecords().Select(r => string.Join(" ", r.Select(t => t.Column() + "=" + t.Value()))));

        Assert.Throws<XsltException>(() => parse("<field column='zz' xpath='.'/>"));
        Assert.Throws<XsltException>(() => parse("<select nodes='count(x)'/>"));
        Assert.Throws<XsltException>(() => parse("<field column='a' xpath='(('/>"));
    }
}
