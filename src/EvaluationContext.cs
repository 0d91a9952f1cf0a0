/// <summary>
/// 执行提取规则（QueryNode.ApplyTo）时的状态：由查询（ApplyTo 的实现）给出它的内容。
/// </summary>
internal sealed class EvaluationContext
{
}
