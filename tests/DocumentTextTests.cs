using System.Drawing;
using Xunit;

public class DocumentTextTests
{
    // html > p(style) > "a & b" + b > "粗"; the second paragraph's run is partly selected.
    private static DocumentNode Tree(out DocumentNode bold)
    {
        var document = new DocumentInfo();
        document.Metadata.Add("p", "all", EntryFactory.Create("p", "color: blue"));
        var html = new DocumentNode(document, new NodeTag("html")) { Type = "block", Kind = "visible" };
        var p = html.Add(new DocumentNode(document, new NodeTag("p")) { Type = "block", Kind = "visible" });
        p.Tag.Attributes["style"] = "display: block; margin: 0";
        p.AddRun("a & b").IsSelected = true;
        bold = p.Add(new DocumentNode(document, new NodeTag("b")) { Type = "inline", Kind = "visible" });
        bold.AddRun("粗").IsSelected = true;
        var second = html.Add(new DocumentNode(document, new NodeTag("p")) { Type = "block", Kind = "visible" });
        TextRun run = second.AddRun("漢字工具");
        run.IsSelected = true;
        run.SelectionStart = 2;
        return html;
    }

    [Fact]
    public void SelectedTextAndHtml()
    {
        DocumentNode html = Tree(out DocumentNode bold);
        Assert.Equal("a & b粗" + System.Environment.NewLine + System.Environment.NewLine + "工具", DocumentTextHelper.ExtractText(html));
        Assert.Equal("<html><p style=\"color: blue; margin: 0;\">a &amp; b<b>粗</b></p><p style=\"color: blue;\">漢字工具</p></html>",
            DocumentTextHelper.RenderToString(html, RenderMode.Expanded, false));
        string selection = DocumentTextHelper.RenderToString(html, RenderMode.Expanded, true);
        Assert.Contains("<!--StartFragment-->", selection);
        Assert.Contains(">工具</p><!--EndFragment-->", selection.Replace("<!--EndFragment--></html>", "<!--EndFragment-->"));
        html.Document.Metadata = null;
        Assert.Equal("<html><p style=\"margin: 0;\">a &amp; b<b>粗</b></p><p>漢字工具</p></html>", DocumentTextHelper.RenderToString(html, RenderMode.Expanded, false));
        Assert.StartsWith("<block element=\"html\">\r\n  <block element=\"p\" words=\"1\">\r\n    <inline element=\"b\" words=\"1\"/>\r\n", DocumentTextHelper.RenderDocument(html));
    }

    [Fact]
    public void HitTestFindsTheClickableNode()
    {
        DocumentNode html = Tree(out DocumentNode bold);
        bold.HasContent = true;
        var line = new TextLine();
        line.NodeRegions[bold] = new RectangleF(10, 10, 20, 20);
        bold.LineRegions[line] = new RectangleF(10, 10, 20, 20);
        bold.Runs[0].Bounds = new RectangleF(10, 10, 20, 20);
        bold.ParentNode.Lines.Add(line);
        Assert.Same(bold, DocumentTextHelper.HitTest(html, new Point(15, 15)));
        Assert.Null(DocumentTextHelper.HitTest(html, new Point(50, 50)));
        Assert.Same(bold.Runs[0], DocumentTextHelper.FindRunAt(html, new Point(15, 15)));
    }

    [Fact]
    public void HitTestChildFindsTheChildUnderThePoint()
    {
        DocumentNode html = Tree(out _);
        html.PageBoundingBox = new RectangleF(0, 0, 100, 100);
        html.Children[0].PageBoundingBox = new RectangleF(0, 0, 100, 40);
        html.Children[1].PageBoundingBox = new RectangleF(0, 50, 100, 40);
        Assert.Same(html.Children[0], DocumentTextHelper.HitTestChild(html, new Point(5, 5), false));
        Assert.Same(html.Children[1], DocumentTextHelper.HitTestChild(html, new Point(5, 60), false));
    }
}
