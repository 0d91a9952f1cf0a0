using System;
using Xunit;

public class UnihanBlocksTests
{
    [Fact]
    public void FindsBlocksAndNames()
    {
        Assert.Equal(Dict.UnihanBlock.UnifiedCjk, UnihanBlocks.GetBlock(0x6C49));
        Assert.Equal(Dict.UnihanBlock.ExtA, UnihanBlocks.GetBlock(0x3400));
        Assert.Equal(Dict.UnihanBlock.ExtB, UnihanBlocks.GetBlock(0x20000));
        Assert.Equal(Dict.UnihanBlock.Compatible, UnihanBlocks.GetBlock(0xF900));
        Assert.Equal(Dict.UnihanBlock.NoneCjk, UnihanBlocks.GetBlock('A'));
        foreach (string name in UnihanBlocks.GetMainBlockNames())
        {
            Assert.Equal(name, UnihanBlocks.GetBlockName(UnihanBlocks.ParseBlock(name)));
        }
        Assert.Equal(Dict.UnihanBlock.NoneCjk, UnihanBlocks.ParseBlock("?"));
        Assert.Equal(UnihanBlocks.GetBlockName(Dict.UnihanBlock.ExtC), UnihanBlocks.GetBlockNameOf(0x2A700));
    }

    [Fact]
    public void RelativeIndexRoundTrips()
    {
        foreach (UnicodeRange block in UnihanBlocks.GetMainBlocks())
        {
            int index = UnihanBlocks.ToRelativeIndex(block.Start);
            Assert.Equal(block.Start, UnihanBlocks.FromRelativeIndex(index));
        }
        Assert.Equal(-1, UnihanBlocks.ToRelativeIndex('A'));
    }
}

public class TextEscaperTests
{
    [Fact]
    public void CreatesFormattersByName()
    {
        Assert.IsType<PlainTextEscaper>(TextEscaper.Create("text"));
        Assert.IsType<CjkEscaper>(TextEscaper.Create("cjk"));
        Assert.IsType<ParenthesizedCjkFilter>(TextEscaper.Create("regAsc"));
        Assert.Null(TextEscaper.Create("none"));
        Assert.Null(TextEscaper.Create(null));
        Assert.Throws<FormatException>(() => TextEscaper.Create("bogus"));
        foreach (string name in new[] { "拼音", "粤拼", "multiline", "highlight", "cjk", "html", "text", "range:1,2", "range:1,2,5,6" })
        {
            Assert.Equal(name, TextEscaper.Create(name).GetFormatName);
        }
    }

    [Fact]
    public void FormattersEscape()
    {
        Assert.Equal("a<b", TextEscaper.Create("text").Escape("", "a<b"));
        Assert.False(TextEscaper.Create("text").CanEscape);
        Assert.Equal("a<b", TextEscaper.Create("html").Escape("", "a<b"));
        Assert.Equal("a&lt;b<br/>c", TextEscaper.Create("multiline").Escape("", "a<b\r\nc"));
        Assert.Equal("<span class=\"highlight\">汉</span>字 &amp;", TextEscaper.Create("highlight").Escape("汉", "汉字 &"));
        Assert.Equal("[py:han4|han4], [py:zi4|zi4]", TextEscaper.Create("拼音").Escape("", "han4, zi4"));
        Assert.Equal("[jp:hon3|hon3] zi", TextEscaper.Create("粤拼").Escape("", "hon3 zi"));
        Assert.Equal("A[u+66|B]", TextEscaper.Create("range:66,67").Escape("", "AB"));
        Assert.Equal("[u+27721|汉](字) U+E000 (57344)x[u+131072|\U00020000]", TextEscaper.Create("cjk").Escape("", "汉(字) \uE000x\U00020000"));
    }

    [Fact]
    public void ParenthesizedCjkFilterMarksAllButTheQueryAndParentheses()
    {
        TextEscaper filter = TextEscaper.Create("regAsc");
        Assert.Equal("汉[u+23383|字](汉字)x || [u+131072|\U00020000]", filter.Escape("汉", "汉字(汉字)x\r\n\U00020000\n"));
        Assert.Equal("[u+27721|汉]", filter.Escape("汉字", "汉"));
    }

    [Fact]
    public void UnpairedSurrogatesStayInTheOutput()
    {
        foreach (string name in new[] { "cjk", "regAsc" })
        {
            TextEscaper escaper = TextEscaper.Create(name);
            Assert.Equal("a\uD840b\uDC00c\uD840", escaper.Escape("", "a\uD840b\uDC00c\uD840"));
            Assert.Equal("\uD840(\uD840)[u+131072|\U00020000]", escaper.Escape("", "\uD840(\uD840)\U00020000"));
        }
    }
}
