/// <summary>
/// 行模板：一组列的分组键与它的标题（定义的 chminclude/property）。
/// </summary>
public sealed class RowTemplate
{
    public RowTemplate(string key, string value)
    {
        Key = key;
        Value = value;
    }

    /// <summary>分组键（列的 group 属性引用它）。</summary>
    public string Key { get; }

    /// <summary>标题。</summary>
    public string Value { get; }

    public string Name() => Key;

    public string Title() => Value;
}
