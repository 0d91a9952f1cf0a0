#region Imports

using System.Xml;

#endregion Imports

/// <summary>
/// 由菜单选择取值的值项（不在单元格中直接编辑）。
/// </summary>
internal interface IEditableValue
{
    /// <summary>
    /// 读出元素上的值。
    /// </summary>
    string GetValue(XmlElement element);

    /// <summary>
    /// 把值写到元素上；值不合种类的规则时抛出 FormatException。
    /// </summary>
    void SetValue(XmlElement element, string value);

    /// <summary>
    /// 值的种类。
    /// </summary>
    EntryKind GetKind();
}
