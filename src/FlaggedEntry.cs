#region Imports

using System;
using System.Xml;

#endregion Imports

/// <summary>
/// 开关值项：值只能是开或关的值，由开关菜单写入。
/// </summary>
internal sealed class FlaggedEntry : ConfigEntry
{
    /// <summary>
    /// 建立开关值项。
    /// </summary>
    public FlaggedEntry(string name, string label, string description, string imageKey) : base(name, label, description, imageKey)
    {
    }

    /// <summary>
    /// 写入开或关的值；其他值抛出 FormatException。
    /// </summary>
    public override void SetValue(XmlElement element, string value)
    {
        if (value != StringTable.GetString(1483920437) && value != StringTable.GetString(1483920428))
            throw new FormatException("“" + value + "”不是开关的值。");
        base.SetValue(element, value);
    }
}
