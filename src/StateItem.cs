#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 带标记的值（标记-值对），用来保存对象的状态。值可以是字符串、布尔、整数、字节数组或另一组状态项。
/// </summary>
internal sealed class StateItem
{
    private readonly byte tag;
    private readonly object value;

    private StateItem(byte tag, object value, bool unused)
    {
        this.tag = tag;
        this.value = value;
    }

    public StateItem(byte tag, string value) : this(tag, value, false) { }

    public StateItem(byte tag, IList<StateItem> value) : this(tag, value, false) { }

    public StateItem(byte tag, bool value) : this(tag, value, false) { }

    public StateItem(byte tag, byte value) : this(tag, value, false) { }

    public StateItem(byte tag, int value) : this(tag, value, false) { }

    public StateItem(byte tag, long value) : this(tag, value, false) { }

    public StateItem(byte tag, byte[] value) : this(tag, value, false) { }

    /// <summary>
    /// 保存一个对象的状态：值是该对象写出的一组状态项。
    /// </summary>
    public StateItem(byte tag, IStateSource value) : this(tag, new TlvObjectList(value), false) { }

    /// <summary>
    /// 标记。
    /// </summary>
    public byte Tag => tag;

    /// <summary>
    /// 值。
    /// </summary>
    public object Value => value;
}
