#region Imports

using System;
using System.Collections;
using System.Drawing;

#endregion Imports

/// <summary>
/// 树形列表：根节点、能否展开与子节点的方法、展开、父节点与刷新节点。
/// </summary>
internal partial class CheckedGroupView
{
    /// <summary>
    /// 判断节点能否展开。
    /// </summary>
    public delegate bool CanExpandGetter(object node);

    /// <summary>
    /// 取得节点的子节点。
    /// </summary>
    public delegate IEnumerable ChildrenGetter(object node);

    private const int IndentWidth = 16;
    private CanExpandGetter canExpandGetter;
    private ChildrenGetter childrenGetter;
    private DefaultItemSource itemSource;
    private Func<CheckedGroupView, DefaultItemSource> itemSourceFactory;

    /// <summary>
    /// 建立树形列表。
    /// </summary>
    public CheckedGroupView()
    {
        SetDisplayMode(DisplayMode.Tree);
        InitializeItemSource();
    }

    /// <summary>
    /// 设置判断节点能否展开的方法。
    /// </summary>
    public void SetCanExpandGetter(CanExpandGetter getter) => canExpandGetter = getter;

    /// <summary>
    /// 设置取子节点的方法。
    /// </summary>
    public void SetChildrenGetter(ChildrenGetter getter) => childrenGetter = getter;

    /// <summary>
    /// 节点能否展开。
    /// </summary>
    public bool CanExpand(object node) => canExpandGetter != null && canExpandGetter(node);

    /// <summary>
    /// 节点的子节点。
    /// </summary>
    public IEnumerable GetChildren(object node) => childrenGetter?.Invoke(node);

    /// <summary>
    /// 设置根节点。
    /// </summary>
    public void SetRoots(IEnumerable roots) => SetItems(roots);

    /// <summary>
    /// 展开节点。
    /// </summary>
    public void Expand(object node)
    {
        itemSource.SetExpanded(node, true);
        BuildList();
    }

    /// <summary>
    /// 显示中的节点的父节点；根节点为 null。
    /// </summary>
    public object GetOwner(object node) => itemSource.GetParent(node);

    /// <summary>
    /// 重新取得节点的子节点与各行文字。Update 是它的别名。
    /// </summary>
    public void RefreshNode(object node) => BuildList();

    public override void Update(object model) => RefreshNode(model);

    protected void SetItemSource(DefaultItemSource value) => itemSource = value;

    protected DefaultItemSource GetItemSource() => itemSource;

    protected Func<CheckedGroupView, DefaultItemSource> GetItemSourceFactory() => itemSourceFactory;

    private Rectangle GetExpanderBounds(Rectangle bounds, object row)
        => new Rectangle(bounds.X + itemSource.GetLevel(row) * IndentWidth + 3, bounds.Y + (bounds.Height - 9) / 2, 9, 9);

    protected override Rectangle DrawTreePart(Graphics graphics, Rectangle bounds, object row)
    {
        if (GetDisplayMode() != DisplayMode.Tree) return bounds;
        Rectangle box = GetExpanderBounds(bounds, row);
        if (CanExpand(row))
        {
            graphics.FillRectangle(Brushes.White, box);
            graphics.DrawRectangle(Pens.Gray, box);
            graphics.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
            if (!itemSource.IsExpanded(row)) graphics.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
        }
        int indent = box.Right + 4 - bounds.X;
        return new Rectangle(bounds.X + indent, bounds.Y, bounds.Width - indent, bounds.Height);
    }

    internal override void ClickCell(ListEntry entry, int columnIndex, Point location)
    {
        object row = entry.GetRowObject();
        Rectangle box = GetExpanderBounds(entry.SubItems[0].Bounds, row);
        if (columnIndex == 0 && GetDisplayMode() == DisplayMode.Tree && CanExpand(row) && location.X < box.Right + 2)
        {
            itemSource.SetExpanded(row, !itemSource.IsExpanded(row));
            BuildList();
            return;
        }
        base.ClickCell(entry, columnIndex, location);
    }
}
