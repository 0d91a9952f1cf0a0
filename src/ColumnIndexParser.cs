#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 把规则的 column 属性（列名）解析为列的序号。
/// </summary>
internal static class ColumnIndexParser
{
    /// <summary>没有指定列。</summary>
    public const int None = 255;

    /// <summary>
    /// 列名对应的序号；名称为空时为 None，没有这一列时抛出 XsltException。
    /// </summary>
    public static int Parse(IList<ColumnInfo> columns, string name)
    {
        if (string.IsNullOrEmpty(name))
            return None;
        for (int i = 0; i < columns.Count; i++)
            if (columns[i].GetName() == name)
                return i;
        throw new XsltException("没有这一列：" + name);
    }
}
