#region Imports

using System.Drawing;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 把一个值（列值或分组键）转换成显示的文字。
/// </summary>
public delegate string ListItemHandler(object value);

/// <summary>
/// 取得一行模型对象在图像列表中的图像键。
/// </summary>
public delegate object ImageKeyGetter(object row);

/// <summary>
/// 取得一行模型对象在某一列的值。
/// </summary>
public delegate object TextProvider(object row);

/// <summary>
/// 在列表项显示之前设置它的格式（颜色、字体等）。
/// </summary>
public delegate void EntryFormatter(ListEntry entry);

/// <summary>
/// 绘制一个单元格；返回 true 表示已经画好，不再用默认画法。
/// </summary>
public delegate bool DrawSubItemHandler(DrawListViewSubItemEventArgs e, Graphics graphics, Rectangle bounds, object item);

/// <summary>
/// 执行一条以名称标识的命令。
/// </summary>
public delegate void CommandHandler<T1, T2>(T1 name, T2 target);
