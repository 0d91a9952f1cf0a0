/// <summary>
/// 值项的种类：决定单击值时弹出的菜单与值的规则。
/// </summary>
internal enum EntryKind
{
    /// <summary>单选：列表（列）中的一个值，或它的序号（从 1 起）。</summary>
    Boolean_Value,

    /// <summary>多选：列表（列）中的若干值或序号，以分隔符连接。</summary>
    Only_Values,

    /// <summary>网页颜色：#RRGGBB 或颜色名，菜单列出颜色表。</summary>
    WebColor_Value,

    /// <summary>自然数：不小于 0 的整数。</summary>
    Natural_Number,

    /// <summary>有理数：不小于 0 的小数。</summary>
    Rational_Number,
}
