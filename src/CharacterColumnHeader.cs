#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 模型列表的一列：由模型对象取值、写值、取图像键与分组键，并把值与分组键转换成文字。
/// </summary>
public class CharacterColumnHeader : ColumnHeader
{
    private TextProvider valueGetter;
    private Action<object, object> valuePutter;
    private ImageKeyGetter imageGetter;
    private ListItemHandler textConverter;
    private Func<object, object> groupKeyGetter;
    private ListItemHandler groupTitleConverter;

    /// <summary>
    /// 列的值对应的属性名（设计器写下的说明）。
    /// </summary>
    public string AspectName { get; set; }

    /// <summary>
    /// 能否按本列分组。
    /// </summary>
    public bool Groupable { get; set; } = true;

    /// <summary>
    /// 能否隐藏本列。
    /// </summary>
    public bool Hideable { get; set; } = true;

    /// <summary>
    /// 本列的值以复选框显示，单击切换。
    /// </summary>
    public bool CheckBoxes { get; set; }

    /// <summary>
    /// 本列能否编辑（还要有写值的方法）。
    /// </summary>
    public bool IsEditable { get; set; } = true;

    /// <summary>
    /// 单元格内容四周的留白；null 为不留。
    /// </summary>
    public Rectangle? CellPadding { get; set; }

    /// <summary>
    /// 单元格去掉留白后的内容范围。
    /// </summary>
    public Rectangle GetContentBounds(Rectangle rect)
    {
        if (!CellPadding.HasValue) return rect;
        Rectangle padding = CellPadding.Value;
        return new Rectangle(rect.X + padding.Left, rect.Y + padding.Top, rect.Width - padding.Width, rect.Height - padding.Height);
    }

    /// <summary>
    /// 设置列宽。
    /// </summary>
    public void SetWidth(int value) => Width = value;

    /// <summary>
    /// 设置取值的方法。
    /// </summary>
    public void SetTextProvider(TextProvider getter) => valueGetter = getter;

    /// <summary>
    /// 设置写值的方法。
    /// </summary>
    public void SetValueSetter(Action<object, object> putter) => valuePutter = putter;

    /// <summary>
    /// 设置取图像键的方法。
    /// </summary>
    public void SetImageGetter(ImageKeyGetter getter) => imageGetter = getter;

    /// <summary>
    /// 设置把值转换成文字的方法。
    /// </summary>
    public void SetLabelFormatter(ListItemHandler converter) => textConverter = converter;

    /// <summary>
    /// 设置取分组键的方法。
    /// </summary>
    public void SetGroupKeySelector(Func<object, object> getter) => groupKeyGetter = getter;

    /// <summary>
    /// 设置把分组键转换成分组标题的方法。
    /// </summary>
    public void SetGroupNameProvider(ListItemHandler converter) => groupTitleConverter = converter;

    /// <summary>
    /// 取得模型对象在本列的值。
    /// </summary>
    public object GetValue(object row) => valueGetter?.Invoke(row);

    /// <summary>
    /// 把新值写回模型对象。
    /// </summary>
    public void PutValue(object row, object value) => valuePutter?.Invoke(row, value);

    /// <summary>
    /// 本列的单元格能否编辑：可编辑并且有写值的方法。
    /// </summary>
    public bool CanEdit() => IsEditable && valuePutter != null;

    /// <summary>
    /// 取得单元格显示的文字；复选框列不显示文字。
    /// </summary>
    public string GetText(object row)
    {
        if (CheckBoxes) return string.Empty;
        object value = GetValue(row);
        if (textConverter != null) return textConverter(value);
        return value == null ? string.Empty : value.ToString();
    }

    /// <summary>
    /// 取得模型对象的图像键。
    /// </summary>
    public object GetImageKey(object row) => imageGetter?.Invoke(row);

    /// <summary>
    /// 本列是否有取分组键的方法。
    /// </summary>
    public bool HasGroupKey() => groupKeyGetter != null;

    /// <summary>
    /// 取得模型对象的分组键。
    /// </summary>
    public object GetGroupKey(object row) => groupKeyGetter(row);

    /// <summary>
    /// 取得分组键的标题。
    /// </summary>
    public string GetGroupTitle(object key)
    {
        if (groupTitleConverter != null) return groupTitleConverter(key);
        return key == null ? string.Empty : key.ToString();
    }

    /// <summary>
    /// 取得复选框列在模型对象上的勾选状态：true 为勾选，false 为未勾选，其他为不确定。
    /// </summary>
    public CheckState GetCheckState(object row)
    {
        object value = GetValue(row);
        if (value is bool isChecked) return isChecked ? CheckState.Checked : CheckState.Unchecked;
        return CheckState.Indeterminate;
    }

    /// <summary>
    /// 把勾选状态写回模型对象。
    /// </summary>
    public void PutCheckState(object row, CheckState state) => PutValue(row, state == CheckState.Checked);
}
