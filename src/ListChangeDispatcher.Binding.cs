#region Imports

using System.ComponentModel;

#endregion Imports

/// <summary>
/// 订阅数据来源的 ListChanged，按变更种类更新列表。
/// </summary>
internal partial class ListChangeDispatcher
{
    private readonly CharacterListView listView;
    private readonly IBindingList dataSource;

    /// <summary>
    /// 把数据来源的变更分发到列表。
    /// </summary>
    /// <param name="listView">列表。</param>
    /// <param name="dataSource">数据来源。</param>
    public ListChangeDispatcher(CharacterListView listView, IBindingList dataSource)
    {
        this.listView = listView;
        this.dataSource = dataSource;
        dataSource.ListChanged += HandleListChanged;
    }

    protected IBindingList GetDataSource() => dataSource;

    protected CharacterListView GetListView() => listView;

    /// <summary>
    /// 数据来源整体改变：重新取得全部对象。
    /// </summary>
    protected virtual void OnReset(ListChangedEventArgs e) => GetListView().SetItems(GetDataSource());

    /// <summary>
    /// 一个对象改变：重新显示它。
    /// </summary>
    protected virtual void OnItemChanged(ListChangedEventArgs e) => GetListView().Update(GetDataSource()[e.NewIndex]);

    /// <summary>
    /// 加入一个对象：插入到相同的位置。
    /// </summary>
    protected virtual void OnItemAdded(ListChangedEventArgs e) => GetListView().InsertObjects(e.NewIndex, new[] { GetDataSource()[e.NewIndex] });

    /// <summary>
    /// 删除一个对象：被删的对象已不在来源中，重新取得全部对象。
    /// </summary>
    protected virtual void OnItemDeleted(ListChangedEventArgs e) => OnReset(e);

    /// <summary>
    /// 移动一个对象：重新取得全部对象。
    /// </summary>
    protected virtual void OnItemMoved(ListChangedEventArgs e) => OnReset(e);

    /// <summary>
    /// 对象的属性定义改变：重新显示全部对象。
    /// </summary>
    protected virtual void OnPropertyDescriptorChanged(ListChangedEventArgs e) => OnReset(e);

    /// <summary>
    /// 停止订阅数据来源。
    /// </summary>
    public void Dispose() => dataSource.ListChanged -= HandleListChanged;
}
