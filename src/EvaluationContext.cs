#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 执行提取规则（QueryNode.ApplyTo）时的状态：提取出的词条，每条为按列的值（Token）。
/// 顶层节点集规则（select）的每个节点开始一条词条。
/// </summary>
internal sealed class EvaluationContext
{
    private readonly List<List<Token>> records = new List<List<Token>>();
    private List<Token> current;

    /// <summary>
    /// 提取出的词条。
    /// </summary>
    public List<List<Token>> GetRecords() => records;

    /// <summary>
    /// 开始一条词条；已在一条词条之中时不开始，返回 false。
    /// </summary>
    public bool BeginRecord()
    {
        if (current != null) return false;
        records.Add(current = new List<Token>());
        return true;
    }

    public void EndRecord() => current = null;

    /// <summary>
    /// 给当前词条加上一列的值（不在词条之中时开始一条）。
    /// </summary>
    public void Add(byte column, string value)
    {
        if (current == null) records.Add(current = new List<Token>());
        current.Add(new Token(column, value));
    }
}
