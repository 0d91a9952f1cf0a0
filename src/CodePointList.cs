#region Imports

using System.Collections;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 有序集合：元素按默认比较器排序存放，不重复。
/// </summary>
/// <typeparam name="T">元素类型。</typeparam>
internal sealed class CodePointList<T> : ICollection<T>
{
    private readonly List<T> items;

    /// <summary>
    /// 创建空集合。
    /// </summary>
    public CodePointList()
    {
        items = new List<T>();
    }

    /// <summary>
    /// 创建空集合并预留容量。
    /// </summary>
    public CodePointList(int capacity)
    {
        items = new List<T>(capacity);
    }

    /// <summary>
    /// 创建含有这些元素的集合。
    /// </summary>
    public CodePointList(IEnumerable<T> values) : this()
    {
        foreach (T value in values)
        {
            Add(value);
        }
    }

    public int Count => items.Count;

    public bool IsReadOnly => false;

    /// <summary>
    /// 加入一个元素；已有时不变。
    /// </summary>
    public void Add(T item)
    {
        int index = items.BinarySearch(item);
        if (index < 0)
        {
            items.Insert(~index, item);
        }
    }

    public bool Contains(T item) => items.BinarySearch(item) >= 0;

    public bool Remove(T item)
    {
        int index = items.BinarySearch(item);
        if (index < 0)
        {
            return false;
        }
        items.RemoveAt(index);
        return true;
    }

    public void Clear() => items.Clear();

    public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

    /// <summary>
    /// 按顺序返回全部元素。
    /// </summary>
    public T[] ToArray() => items.ToArray();

    public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
}
