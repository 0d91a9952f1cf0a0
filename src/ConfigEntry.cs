#region Imports

using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

#endregion Imports

/// <summary>
/// 配置文档中的一个值项：所属元素的一个属性。值为空即删除属性（取程序的默认值）；
/// 给出种类规则时，不合规则的值被拒绝（抛出 FormatException，不写入）。
/// 没有菜单的值项在单元格中直接编辑。
/// </summary>
internal class ConfigEntry : IDocumentNode
{
    private readonly string name;
    private readonly string label;
    private readonly string description;
    private readonly string imageKey;
    private readonly EntryKind? rule;

    /// <summary>
    /// 建立值项。
    /// </summary>
    /// <param name="name">属性名。</param>
    /// <param name="label">显示的名称。</param>
    /// <param name="description">说明。</param>
    /// <param name="imageKey">图像键。</param>
    /// <param name="rule">值的规则；null 为任意文字。</param>
    public ConfigEntry(string name, string label, string description, string imageKey, EntryKind? rule = null)
    {
        this.name = name;
        this.label = label;
        this.description = description;
        this.imageKey = imageKey;
        this.rule = rule;
    }

    /// <summary>
    /// 属性名。
    /// </summary>
    public string GetName() => name;

    /// <summary>
    /// 读出元素上的值；没有属性时为空串。
    /// </summary>
    public virtual string GetValue(XmlElement element) => element.GetAttribute(name);

    /// <summary>
    /// 把值写到元素上：空值删除属性，不合规则的值抛出 FormatException。
    /// </summary>
    public virtual void SetValue(XmlElement element, string value)
    {
        value = value?.Trim();
        if (string.IsNullOrEmpty(value))
        {
            element.RemoveAttribute(name);
            return;
        }
        if (rule.HasValue)
        {
            Check(element, rule.Value, value);
        }
        element.SetAttribute(name, value);
    }

    /// <summary>
    /// 检查值是否合种类的规则，不合时抛出 FormatException。
    /// </summary>
    /// <param name="element">值所属的元素（由它找到文档中的列表）。</param>
    /// <param name="kind">种类。</param>
    /// <param name="value">值（非空）。</param>
    public static void Check(XmlElement element, EntryKind kind, string value)
    {
        switch (kind)
        {
            case EntryKind.Boolean_Value:
                CheckListed(element, value);
                break;
            case EntryKind.Only_Values:
                foreach (string part in value.Split(',', ';'))
                {
                    if (part.Trim().Length > 0) CheckListed(element, part.Trim());
                }
                break;
            case EntryKind.WebColor_Value:
                Color color;
                try
                {
                    color = ColorTranslator.FromHtml(value);
                }
                catch (Exception)
                {
                    color = Color.Empty;
                }
                if (color.IsEmpty) throw new FormatException("“" + value + "”不是网页颜色（#RRGGBB 或颜色名）。");
                break;
            case EntryKind.Natural_Number:
                if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                    throw new FormatException("“" + value + "”不是自然数。");
                break;
            case EntryKind.Rational_Number:
                if (!decimal.TryParse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out _))
                    throw new FormatException("“" + value + "”不是不小于 0 的数。");
                break;
        }
    }

    /// <summary>
    /// 值须是文档列表（列）中一项的值，或一项的序号（从 1 起）。
    /// </summary>
    private static void CheckListed(XmlElement element, string value)
    {
        XmlNodeList items = element.OwnerDocument.DocumentElement.SelectNodes(StringTable.GetString(1483909335));
        if (int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out int index) && index >= 1 && index <= items.Count) return;
        foreach (XmlElement item in items)
        {
            if (item.GetAttribute(StringTable.GetString(1483921083)) == value) return;
        }
        throw new FormatException("列表中没有“" + value + "”。");
    }

    public string Description() => description;

    public string ImageKey() => imageKey;

    public string DisplayLabel() => label;
}
