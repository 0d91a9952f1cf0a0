/// <summary>
/// 词语查找的一个结果：词与它的标注（词频）。
/// </summary>
internal sealed class RouteEntry
{
    private readonly string text;
    private readonly string label;

    public RouteEntry(string text, string label)
    {
        this.text = text;
        this.label = label;
    }

    public string GetText() => text;

    public string GetLabel() => label;

    public override string ToString() => text;
}
