/*
 * Extension methods that use a collection of StateItem as a list of values, each tagged with a
 * byte id. Readers scan for items whose Tag matches, and writers wrap each value in a StateItem.
 * The ICollection overloads only append. The IList overloads first remove every item with the same
 * tag, so exactly one item carries that tag after an IList write. AddChildren and AddObject
 * append, so AddChildren can leave several items under one id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

[Marked]
internal static class TlvHelper
{
    [Marked]
    public static T GetValue<T>(this ICollection<StateItem> list, byte id)
    {
        // Returns default(T) when no item has the tag.
        return GetValueOrDefault<T>(list, id, default(T));
    }

    [Marked]
    public static T GetValueOrDefault<T>(this ICollection<StateItem> list, byte id, T defaultValue)
    {
        // Only the first item with the tag is used. For example, a stored int 5 requested as long
        // is not a long, so it is converted through IConvertible to 5L. A value that cannot
        // convert makes ToType throw. A value that is neither T nor IConvertible gives
        // defaultValue, and later items with the same tag are never checked.
        foreach (StateItem item in list)
        {
            if (item.Tag != id)
            {
                continue;
            }
            if (item.Value is T)
            {
                return (T) item.Value;
            }
            IConvertible value = item.Value as IConvertible;
            if (value != null)
            {
                return (T) value.ToType(typeof(T), CultureInfo.InvariantCulture);
            }
            return defaultValue;
        }
        return defaultValue;
    }

    [Marked]
    public static IList<T> GetValues<T>(this ICollection<StateItem> list, byte id)
    {
        // Every match is cast directly, with no conversion. A boxed int requested as long
        // therefore throws InvalidCastException.
        List<T> values = new List<T>();
        foreach (StateItem item in list)
        {
            if (item.Tag == id)
            {
                values.Add((T) item.Value);
            }
        }
        return values;
    }

    [Marked]
    public static void AddChildren<T>(this ICollection<StateItem> list, byte id, ICollection<T> sublist) where T : IStateSource
    {
        // Each child is wrapped in its own TlvObjectList. They are all appended under the same id
        // through the ICollection AddList, which removes nothing.
        if (CollectionHelper.HasItems(sublist))
        {
            foreach (T child in sublist)
            {
                list.AddList(id, new TlvObjectList(child));
            }
        }
    }

    [Marked]
    public static void AddString(this ICollection<StateItem> list, byte id, string value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddList(this ICollection<StateItem> list, byte id, IList<StateItem> value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddObject(this ICollection<StateItem> list, byte id, IStateSource value)
    {
        AddItem(list, new StateItem(id, new TlvObjectList(value)));
    }

    [Marked]
    private static void AddItem(ICollection<StateItem> list, StateItem value)
    {
        list.Add(value);
    }

    [Marked]
    public static void AddBool(this IList<StateItem> list, byte id, bool value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddByte(this IList<StateItem> list, byte id, byte value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddInt(this IList<StateItem> list, byte id, int value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddLong(this IList<StateItem> list, byte id, long value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddString(this IList<StateItem> list, byte id, string value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddBytes(this IList<StateItem> list, byte id, byte[] value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    public static void AddList(this IList<StateItem> list, byte id, IList<StateItem> value)
    {
        AddItem(list, new StateItem(id, value));
    }

    [Marked]
    private static void AddItem(IList<StateItem> list, StateItem value)
    {
        // Clearing the tag first is what makes IList writes replace an earlier value instead of
        // adding a duplicate.
        RemoveAll(list, value.Tag);
        list.Add(value);
    }

    [Marked]
    public static void RemoveAll(this IList<StateItem> list, byte id)
    {
        // The loop walks backward so that RemoveAt does not shift items that have not been checked
        // yet.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].Tag == id)
            {
                list.RemoveAt(i);
            }
        }
    }
}
