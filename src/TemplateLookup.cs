#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 按名字查找行模板。
/// </summary>
internal static class TemplateLookup
{
    /// <summary>
    /// 名字为 name 的第一个模板；没有时为 null。
    /// </summary>
    public static T Find<T>(IList<T> list, string name) where T : class
    {
        foreach (T item in list)
            if ((item as RowTemplate)?.Name() == name) return item;
        return null;
    }
}
