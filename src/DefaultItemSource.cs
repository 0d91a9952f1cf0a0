#region Imports

using System.Collections;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 树形列表的行来源：根节点依次显示，展开的节点之后插入它的子节点；记下每个节点的父节点与层次。
/// </summary>
internal class DefaultItemSource : ViewIndex
{
    private readonly CheckedGroupView view;
    private readonly HashSet<object> expanded = new HashSet<object>();
    private readonly Dictionary<object, object> parents = new Dictionary<object, object>();
    private readonly Dictionary<object, int> levels = new Dictionary<object, int>();

    /// <summary>
    /// 为树形列表建立行来源。
    /// </summary>
    /// <param name="view">取节点能否展开与子节点的列表。</param>
    public DefaultItemSource(CheckedGroupView view) => this.view = view;

    public IList GetRows(IList models)
    {
        parents.Clear();
        levels.Clear();
        ArrayList rows = new ArrayList();
        AddRows(rows, models, null, 0);
        return rows;
    }

    private void AddRows(ArrayList rows, IEnumerable nodes, object parent, int level)
    {
        if (nodes == null) return;
        foreach (object node in nodes)
        {
            rows.Add(node);
            parents[node] = parent;
            levels[node] = level;
            if (expanded.Contains(node) && view.CanExpand(node)) AddRows(rows, view.GetChildren(node), node, level + 1);
        }
    }

    /// <summary>
    /// 展开或收起一个节点。
    /// </summary>
    public void SetExpanded(object node, bool value)
    {
        if (value) expanded.Add(node);
        else expanded.Remove(node);
    }

    /// <summary>
    /// 节点是否展开。
    /// </summary>
    public bool IsExpanded(object node) => expanded.Contains(node);

    /// <summary>
    /// 显示中的节点的父节点；根节点为 null。
    /// </summary>
    public object GetParent(object node) => node != null && parents.TryGetValue(node, out object parent) ? parent : null;

    /// <summary>
    /// 显示中的节点的层次；根节点为 0。
    /// </summary>
    public int GetLevel(object node) => node != null && levels.TryGetValue(node, out int level) ? level : 0;
}
