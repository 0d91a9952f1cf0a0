#region Imports

using System;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 集合与数组的常用操作。
/// </summary>
[Marked]
internal static class CollectionHelper
{
    /// <summary>
    /// 判断集合是否有元素。
    /// </summary>
    /// <param name="items">集合，可为 null。</param>
    /// <returns>不为 null 且至少有一个元素时为 true。</returns>
    public static bool HasItems<T>(ICollection<T> items)
    {
        return items != null && items.Count > 0;
    }

    /// <summary>
    /// 判断集合是否为 null 或没有元素。
    /// </summary>
    public static bool IsNullOrEmpty<T>(ICollection<T> items) => !HasItems(items);

    /// <summary>
    /// 把一组元素加入集合。
    /// </summary>
    /// <param name="target">目标集合。</param>
    /// <param name="items">要加入的元素，可为 null。</param>
    public static void AddRange<T>(ICollection<T> target, IEnumerable<T> items)
    {
        if (items == null)
        {
            return;
        }
        foreach (T item in items)
        {
            target.Add(item);
        }
    }

    /// <summary>
    /// 返回数组的副本。
    /// </summary>
    public static T[] Copy<T>(T[] items)
    {
        return (T[])items.Clone();
    }

    /// <summary>
    /// 返回第一个元素；没有元素时返回默认值。
    /// </summary>
    public static T FirstOrDefault<T>(IEnumerable<T> items)
    {
        foreach (T item in items)
        {
            return item;
        }
        return default(T);
    }

    /// <summary>
    /// 在数组末尾追加一个元素（数组为 null 时新建）。
    /// </summary>
    public static void Append<T>(ref T[] items, T item)
    {
        int length = items == null ? 0 : items.Length;
        Array.Resize(ref items, length + 1);
        items[length] = item;
    }

    /// <summary>
    /// 判断数组是否含有该元素。
    /// </summary>
    public static bool Contains<T>(T[] items, T item)
    {
        return Array.IndexOf(items, item) >= 0;
    }

    /// <summary>
    /// 逐个转换数组的元素。
    /// </summary>
    public static TOutput[] ConvertAll<TInput, TOutput>(TInput[] items, Converter<TInput, TOutput> converter)
    {
        return Array.ConvertAll(items, converter);
    }
}
