#region Imports

using System.Reflection;

#endregion Imports

/// <summary>
/// 虚拟模式的列表。
/// </summary>
internal partial class CheckedListViewBase
{
    private static FieldInfo virtualListSizeField;

    /// <summary>
    /// 建立虚拟模式的列表。
    /// </summary>
    public CheckedListViewBase() => VirtualMode = true;
}
