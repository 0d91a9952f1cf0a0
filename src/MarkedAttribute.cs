#region Imports

using System;

#endregion Imports

/// <summary>
/// 标记：表示该类型或成员属于程序自己的公共代码，不改变其行为。
/// </summary>
[AttributeUsage(AttributeTargets.All, Inherited = false)]
internal sealed class MarkedAttribute : Attribute
{
}
