#region Imports

using System;

#endregion Imports

/// <summary>
/// 为一列设置以 T 类型模型对象为参数的取值、写值与分组键方法。
/// </summary>
/// <typeparam name="T">模型对象的类型。</typeparam>
public class ItemBinder<T>
{
    /// <summary>
    /// 由模型对象取得分组键。
    /// </summary>
    public delegate object KeySelector(T item);

    private readonly CharacterColumnHeader column;

    /// <summary>
    /// 为一列建立绑定。
    /// </summary>
    /// <param name="column">列。</param>
    public ItemBinder(CharacterColumnHeader column) => this.column = column;

    /// <summary>
    /// 设置取值的方法。
    /// </summary>
    public void SetValueGetter(Func<T, object> getter) => column.SetTextProvider(row => getter((T)row));

    /// <summary>
    /// 设置写值的方法。
    /// </summary>
    public void SetSetter(Action<T, object> putter) => column.SetValueSetter((row, value) => putter((T)row, value));

    /// <summary>
    /// 设置取分组键的方法。
    /// </summary>
    public void SetKeySelector(KeySelector getter) => column.SetGroupKeySelector(row => getter((T)row));
}
