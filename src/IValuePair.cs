/// <summary>
/// 表示一对相关值的对象（如 ValuePair）。
/// </summary>
internal interface IValuePair
{
}
