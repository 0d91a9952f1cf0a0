#region Imports

using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 列表中的一个分组：ListViewGroup、它的各行与行数。
/// </summary>
public sealed partial class GroupMember
{
    private static PropertyInfo groupIndexProperty;
    private readonly ListViewGroup group;
    private readonly List<ListEntry> items = new List<ListEntry>();
    private readonly int defaultIndex;
    private readonly int count;

    /// <summary>
    /// 建立分组。
    /// </summary>
    /// <param name="title">标题。</param>
    /// <param name="defaultIndex">分组的序号。</param>
    /// <param name="count">组中的行数。</param>
    public GroupMember(string title, int defaultIndex, int count)
    {
        group = new ListViewGroup(title);
        this.defaultIndex = defaultIndex;
        this.count = count;
    }

    /// <summary>
    /// 取得 ListViewGroup。
    /// </summary>
    public ListViewGroup GetGroup() => group;

    /// <summary>
    /// 取得分组的序号。
    /// </summary>
    public int GetDefaultIndex() => defaultIndex;

    /// <summary>
    /// 组中的各行（虚拟列表不放行，只记行数）。
    /// </summary>
    public List<ListEntry> GetItems() => items;

    /// <summary>
    /// 组中的行数。
    /// </summary>
    public int GetCount() => count;

    /// <summary>
    /// 把分组加入列表，把各行归入它。
    /// </summary>
    public void AttachTo(CharacterListView listView)
    {
        listView.Groups.Add(group);
        foreach (ListEntry item in items) item.Group = group;
    }
}
