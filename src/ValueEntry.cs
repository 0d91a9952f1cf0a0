/// <summary>
/// 由菜单选择取值的值项：菜单按它的种类列出可选的值，写入时按种类的规则检查。
/// </summary>
internal sealed class ValueEntry : ConfigEntry, IEditableValue
{
    private readonly EntryKind kind;

    /// <summary>
    /// 建立由菜单取值的值项。
    /// </summary>
    public ValueEntry(string name, string label, string description, string imageKey, EntryKind kind) : base(name, label, description, imageKey, kind)
    {
        this.kind = kind;
    }

    public EntryKind GetKind() => kind;
}
