#region Imports

using System.ComponentModel;

#endregion Imports

/// <summary>
/// 绑定到 IBindingList 的列表：数据来源的每次变更经分发器更新列表。
/// </summary>
internal sealed partial class ListViewHost
{
    private ListChangeDispatcher dispatcher;

    /// <summary>
    /// 数据来源；是 IBindingList 时它的变更随时反映到列表上。
    /// </summary>
    public override object DataSource
    {
        get => base.DataSource;
        set
        {
            dispatcher?.Dispose();
            dispatcher = value is IBindingList list ? new ListChangeDispatcher(this, list) : null;
            base.DataSource = value;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing) dispatcher?.Dispose();
        base.Dispose(disposing);
    }
}
