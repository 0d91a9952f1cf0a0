#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

#endregion Imports

/// <summary>
/// 显示模型对象的 ListView：每行一个对象，各列由 CharacterColumnHeader 取值；
/// 支持筛选、排序、分组、复选框列、单击编辑单元格与自绘（平铺视图交给 ItemRendererBase）。
/// 在 VirtualMode 下各行经 RetrieveVirtualItem 提供。
/// </summary>
public partial class CharacterListView : ListView, ISupportInitialize
{
    /// <summary>
    /// 何时开始编辑单元格。
    /// </summary>
    public enum CellEditMode
    {
        /// <summary>不编辑。</summary>
        None,

        /// <summary>单击单元格即编辑。</summary>
        SingleClick,
    }

    /// <summary>
    /// 第一列的画法。
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>平坦的列表。</summary>
        List,

        /// <summary>树：缩进并画出展开标记。</summary>
        Tree,
    }

    private readonly List<CharacterColumnHeader> allColumns = new List<CharacterColumnHeader>();
    private readonly List<object> objects = new List<object>();
    private static readonly CheckStateRenderer checkBoxRenderer = new CheckStateRenderer();
    private List<ListEntry> entries = new List<ListEntry>();
    private object dataSource;
    private ViewIndex virtualSource;
    private FilterBase filter;
    private CheckedItems listFilter;
    private CharacterColumnHeader sortColumn;
    private IComparer<ListEntry> comparer;
    private ItemRendererBase renderer;
    private EntryFormatter rowFormatter;
    private EventHandler<CellClickEventArgs> cellClickHandler;
    private DisplayMode displayMode;
    private ImageList checkImages;
    private TextBox cellEditor;
    private ListEntry editedEntry;
    private CharacterColumnHeader editedColumn;
    private int frozen;

    /// <summary>
    /// 每一行显示之前发生，可修改行的格式。
    /// </summary>
    public event EventHandler<SelectionEventArgs> FormatRow;

    /// <summary>
    /// 重建显示的各行之后发生。
    /// </summary>
    public event EventHandler ItemsChanged;

    #region Columns

    /// <summary>
    /// 全部列（含未显示的）。
    /// </summary>
    public List<CharacterColumnHeader> AllColumns => allColumns;

    /// <summary>
    /// 显示的列。
    /// </summary>
    public ColumnHeaderCollection GetColumns() => Columns;

    #endregion

    #region View

    /// <summary>
    /// 设置视图。
    /// </summary>
    public void SetView(View value) => View = value;

    /// <summary>
    /// 取得视图。
    /// </summary>
    public View GetView() => View;

    /// <summary>
    /// 鼠标停留即选中。
    /// </summary>
    public bool UseHoverSelection { get => HoverSelection; set => HoverSelection = value; }

    /// <summary>
    /// 何时编辑单元格。
    /// </summary>
    public CellEditMode CellEditActivation { get; set; }

    /// <summary>
    /// 设置是否按列分组显示。
    /// </summary>
    public void SetShowGroups(bool value)
    {
        ShowGroups = value;
        BuildList();
    }

    /// <summary>
    /// 设置小图像列表。
    /// </summary>
    public void SetSmallImageList(ImageList value) => SmallImageList = value;

    /// <summary>
    /// 设置第一列的画法。
    /// </summary>
    public void SetDisplayMode(DisplayMode value)
    {
        displayMode = value;
        Invalidate();
    }

    /// <summary>
    /// 取得第一列的画法。
    /// </summary>
    public DisplayMode GetDisplayMode() => displayMode;

    /// <summary>
    /// 设置绘制列表项的画法（平铺视图的字块等）。
    /// </summary>
    internal void SetProvider(ItemRendererBase value)
    {
        renderer = value;
        Invalidate();
    }

    /// <summary>
    /// 取得绘制列表项的画法。
    /// </summary>
    internal ItemRendererBase GetProvider() => renderer;

    /// <summary>
    /// 设置每一行显示之前调用的格式方法。
    /// </summary>
    public void SetItemFormatter(EntryFormatter value) => rowFormatter = value;

    /// <summary>
    /// 设置单击单元格时调用的方法；它可取消对该单元格的编辑。
    /// </summary>
    public void SetCellClickHandler(EventHandler<CellClickEventArgs> handler) => cellClickHandler = handler;

    /// <summary>
    /// 自绘使用的平滑模式。
    /// </summary>
    public static SmoothingMode GetSmoothingMode() => SmoothingMode.AntiAlias;

    /// <summary>
    /// 复选框的图像：键为 "Checked"、"Unchecked" 与 "Indefinite"。
    /// </summary>
    public ImageList CheckImages
    {
        get
        {
            if (checkImages == null)
            {
                checkImages = new ImageList();
                AddCheckImage("Checked", CheckBoxState.CheckedNormal);
                AddCheckImage("Unchecked", CheckBoxState.UncheckedNormal);
                AddCheckImage("Indefinite", CheckBoxState.MixedNormal);
            }
            return checkImages;
        }
    }

    private void AddCheckImage(string key, CheckBoxState state)
    {
        Bitmap image = new Bitmap(checkImages.ImageSize.Width, checkImages.ImageSize.Height);
        using (Graphics g = Graphics.FromImage(image))
            CheckBoxRenderer.DrawCheckBox(g, new Point(1, 1), state);
        checkImages.Images.Add(key, image);
    }

    #endregion

    #region Objects

    /// <summary>
    /// 设置列表显示的模型对象。
    /// </summary>
    public void SetItems(IEnumerable models)
    {
        objects.Clear();
        if (models != null) objects.AddRange(models.Cast<object>());
        BuildList();
    }

    /// <summary>
    /// 列表的模型对象。
    /// </summary>
    public IList Objects => objects;

    /// <summary>
    /// 数据来源：设置即以其中的对象为模型对象。
    /// </summary>
    public virtual object DataSource
    {
        get => dataSource;
        set
        {
            dataSource = value;
            SetItems(value as IEnumerable);
        }
    }

    /// <summary>
    /// 在模型对象中的位置插入对象。AddObject 与 AddObjects 在末尾插入。
    /// </summary>
    public void InsertObjects(int index, ICollection models)
    {
        objects.InsertRange(Math.Min(index, objects.Count), models.Cast<object>());
        BuildList();
    }

    public void AddObjects(ICollection models) => InsertObjects(objects.Count, models);

    public void AddObject(object model) => AddObjects(new[] { model });

    /// <summary>
    /// 移除一个模型对象。
    /// </summary>
    public void RemoveObject(object model)
    {
        objects.Remove(model);
        BuildList();
    }

    /// <summary>
    /// 按模型对象的现值重新显示它所在的行。
    /// </summary>
    public virtual void Update(object model)
    {
        int index = IndexOf(model);
        if (index < 0) return;
        FillEntry(entries[index]);
        FormatEntry(entries[index], index);
        Invalidate();
    }

    /// <summary>
    /// 显示的各行。
    /// </summary>
    public List<ListEntry> GetItems() => entries;

    /// <summary>
    /// 显示的行数。
    /// </summary>
    public int GetItemCount() => entries.Count;

    /// <summary>
    /// 取得第 index 行的模型对象。
    /// </summary>
    public object GetModelObject(int index) => index >= 0 && index < entries.Count ? entries[index].GetRowObject() : null;

    /// <summary>
    /// 取得模型对象所在的行号，不显示时为 -1。
    /// </summary>
    public int IndexOf(object model) => entries.FindIndex(entry => Equals(entry.GetRowObject(), model));

    /// <summary>
    /// 滚动到模型对象所在的行。
    /// </summary>
    public void EnsureModelVisible(object model)
    {
        int index = IndexOf(model);
        if (index >= 0) EnsureVisible(index);
    }

    #endregion

    #region Selection

    /// <summary>
    /// 选中第 index 行（-1 为不选）。SelectedIndex 是它的别名。
    /// </summary>
    public void SetSelectedIndex(int index)
    {
        SelectedIndices.Clear();
        if (index < 0 || index >= entries.Count) return;
        SelectedIndices.Add(index);
        FocusedItem = Items[index];
    }

    /// <summary>
    /// 第一个选中的行号，没有时为 -1。
    /// </summary>
    public int GetSelectedIndex() => ListViewSelection.GetSelectedIndex(this);

    public int SelectedIndex { get => GetSelectedIndex(); set => SetSelectedIndex(value); }

    /// <summary>
    /// 第一个选中的行。
    /// </summary>
    public ListEntry SelectedItem => GetSelectedIndex() < 0 ? null : entries[GetSelectedIndex()];

    /// <summary>
    /// 第一个选中的模型对象；设置则只选中它（null 为不选）。GetSelectedObject 是它的别名。
    /// </summary>
    public object SelectedObject
    {
        get => GetModelObject(GetSelectedIndex());
        set => SetSelectedIndex(IndexOf(value));
    }

    public object GetSelectedObject() => SelectedObject;

    /// <summary>
    /// 选中的模型对象；设置则只选中它们。
    /// </summary>
    public IList SelectedObjects
    {
        get
        {
            ArrayList list = new ArrayList();
            foreach (int index in SelectedIndices) list.Add(GetModelObject(index));
            return list;
        }
        set
        {
            SelectedIndices.Clear();
            foreach (object model in value)
            {
                int index = IndexOf(model);
                if (index >= 0) SelectedIndices.Add(index);
            }
        }
    }

    #endregion

    #region Filtering, sorting and grouping

    /// <summary>
    /// 设置模型对象的筛选条件；null 为显示全部。
    /// </summary>
    internal void SetFilter(FilterBase value)
    {
        filter = value;
        BuildList();
    }

    /// <summary>
    /// 设置整张列表的筛选器。
    /// </summary>
    public virtual void SetListFilter(CheckedItems value)
    {
        listFilter = value;
        BuildList();
    }

    /// <summary>
    /// 按一列排序并按它的分组键分组。
    /// </summary>
    public void Sort(CharacterColumnHeader column)
    {
        sortColumn = column;
        BuildList();
    }

    /// <summary>
    /// 设置比较各行的方法；它优先于按列排序。
    /// </summary>
    public void SetComparer(IComparer<ListEntry> value)
    {
        comparer = value;
        BuildList();
    }

    /// <summary>
    /// 设置行来源（如树）；null 为直接显示模型对象。
    /// </summary>
    internal void SetVirtualSource(ViewIndex value)
    {
        virtualSource = value;
        BuildList();
    }

    /// <summary>
    /// 取得行来源。
    /// </summary>
    internal ViewIndex GetVirtualSource() => virtualSource;

    /// <summary>
    /// 在 BeginInit 与 EndInit 之间列表冻结，不重建。
    /// </summary>
    public bool IsFrozen() => frozen > 0;

    void ISupportInitialize.BeginInit() => frozen++;

    void ISupportInitialize.EndInit()
    {
        frozen--;
        BuildList();
    }

    /// <summary>
    /// 由模型对象、行来源、筛选、排序与分组重建显示的各行，保留选中的对象。
    /// </summary>
    public void BuildList()
    {
        if (IsFrozen()) return;
        IList selected = SelectedObjects;
        IEnumerable rows = virtualSource == null ? objects : virtualSource.GetRows(objects);
        if (listFilter != null) rows = listFilter.Filter(rows);
        List<ListEntry> list = new List<ListEntry>();
        foreach (object row in rows)
        {
            if (filter != null && !filter.Accepts(row)) continue;
            ListEntry entry = new ListEntry(row);
            FillEntry(entry);
            list.Add(entry);
        }
        if (comparer != null) list = list.OrderBy(entry => entry, comparer).ToList();
        else if (sortColumn != null) list = list.OrderBy(entry => sortColumn.GetValue(entry.GetRowObject()), Comparer<object>.Default).ToList();
        CharacterColumnHeader groupColumn = sortColumn ?? (Columns.Count > 0 ? Columns[0] as CharacterColumnHeader : null);
        List<GroupMember> groups = new List<GroupMember>();
        if (ShowGroups && groupColumn != null && groupColumn.HasGroupKey())
        {
            foreach (IGrouping<object, ListEntry> group in list.GroupBy(entry => groupColumn.GetGroupKey(entry.GetRowObject())).OrderBy(group => group.Key, Comparer<object>.Default))
            {
                GroupMember member = new GroupMember(groupColumn.GetGroupTitle(group.Key), groups.Count, group.Count());
                if (!VirtualMode) member.GetItems().AddRange(group);
                groups.Add(member);
            }
            list = groups.Count == 0 || VirtualMode ? list : groups.SelectMany(member => member.GetItems()).ToList();
        }
        entries = list;
        for (int i = 0; i < entries.Count; i++) FormatEntry(entries[i], i);
        BeginUpdate();
        SelectedIndices.Clear();
        if (VirtualMode)
        {
            ListViewHelper.SetVirtualItemCount(this, entries.Count);
            AttachItems(groups);
        }
        else
        {
            Items.Clear();
            AttachItems(groups);
            Items.AddRange(entries.ToArray());
        }
        EndUpdate();
        SelectedObjects = selected;
        Invalidate();
        ItemsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// 安装分组：清除旧的分组，插入各组。
    /// </summary>
    protected virtual void AttachItems(IEnumerable<GroupMember> groups)
    {
        ListViewHelper.ClearGroups(this);
        ResetGroups();
        foreach (GroupMember group in groups) group.AttachTo(this);
    }

    /// <summary>
    /// 忘掉上次安装的分组：分组只存于 Groups，ListViewHelper.ClearGroups 已把它清除，此外没有要清除的状态。
    /// </summary>
    protected void ResetGroups()
    {
    }

    /// <summary>
    /// 虚拟列表的行数。
    /// </summary>
    protected int GetVirtualItemCount() => VirtualMode ? VirtualListSize : 0;

    private void FillEntry(ListEntry entry)
    {
        object row = entry.GetRowObject();
        entry.SubItems.Clear();
        for (int i = 0; i < Columns.Count; i++)
        {
            CharacterColumnHeader column = Columns[i] as CharacterColumnHeader;
            string text = column == null ? string.Empty : column.GetText(row);
            if (i == 0) entry.Text = text;
            else entry.SubItems.Add(new ChangeContext { Text = text });
        }
        object key = Columns.Count > 0 ? (Columns[0] as CharacterColumnHeader)?.GetImageKey(row) : null;
        if (key is int index) entry.ImageIndex = index;
        else if (key != null) entry.ImageKey = key.ToString();
    }

    private void FormatEntry(ListEntry entry, int index)
    {
        rowFormatter?.Invoke(entry);
        if (FormatRow == null) return;
        SelectionEventArgs args = new SelectionEventArgs();
        args.SetOwner(this);
        args.SetSource(entry);
        args.SetIndex(index);
        args.SetPosition(index);
        FormatRow(this, args);
    }

    protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
    {
        // Mono 在行数减少后仍按旧的焦点行号取行：超出时给一个空行
        e.Item = e.ItemIndex < entries.Count ? entries[e.ItemIndex] : new ListEntry(null);
        base.OnRetrieveVirtualItem(e);
    }

    #endregion

    #region Check boxes

    /// <summary>
    /// 列表能否勾选：有复选框列。
    /// </summary>
    public bool CanCheck() => GetCheckColumn() != null;

    /// <summary>
    /// 第一个复选框列。
    /// </summary>
    public CharacterColumnHeader GetCheckColumn() => Columns.OfType<CharacterColumnHeader>().FirstOrDefault(column => column.CheckBoxes);

    /// <summary>
    /// 勾选或不确定的模型对象与它们的勾选状态（由复选框列读出）。
    /// </summary>
    public Dictionary<object, CheckState> GetCheckStates()
    {
        CharacterColumnHeader column = GetCheckColumn();
        Dictionary<object, CheckState> states = new Dictionary<object, CheckState>();
        foreach (object model in objects)
        {
            CheckState state = column.GetCheckState(model);
            if (state != CheckState.Unchecked) states[model] = state;
        }
        return states;
    }

    /// <summary>
    /// 设置模型对象的勾选状态，写回复选框列。
    /// </summary>
    public void SetItemCheckState(object model, CheckState state)
    {
        GetCheckColumn().PutCheckState(model, state);
        Update(model);
    }

    /// <summary>
    /// 只勾选给出的模型对象，其余的取消勾选。
    /// </summary>
    public virtual void SetCheckedItems(IList checkedItems)
    {
        if (!CanCheck()) return;
        foreach (object model in objects.ToArray())
            SetItemCheckState(model, checkedItems != null && checkedItems.Contains(model) ? CheckState.Checked : CheckState.Unchecked);
    }

    #endregion

    #region Drawing

    protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
    {
        e.DrawDefault = true;
        base.OnDrawColumnHeader(e);
    }

    protected override void OnDrawItem(DrawListViewItemEventArgs e)
    {
        ListEntry entry = e.Item as ListEntry;
        if (View != View.Details)
            e.DrawDefault = entry == null || renderer == null || !DrawEntry(e, entry);
        base.OnDrawItem(e);
    }

    /// <summary>
    /// 由画法把一项画在与它同样大小的图像上（平铺视图中为一个字块的大小），再贴到列表上。
    /// </summary>
    private bool DrawEntry(DrawListViewItemEventArgs e, ListEntry entry)
    {
        Rectangle bounds = View == View.Tile ? new Rectangle(e.Bounds.Location, TileSize) : e.Bounds;
        using (Bitmap image = new Bitmap(bounds.Width, bounds.Height))
        {
            bool drawn;
            using (Graphics graphics = Graphics.FromImage(image))
                drawn = renderer.DrawItem(e, graphics, new Rectangle(Point.Empty, bounds.Size), entry.GetRowObject());
            if (drawn) e.Graphics.DrawImage(image, bounds.Location);
            return drawn;
        }
    }

    protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
    {
        base.OnItemSelectionChanged(e);
        if (View == View.Tile) Invalidate(new Rectangle(e.Item.Bounds.Location, TileSize));
    }

    protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
    {
        base.OnDrawSubItem(e);
        ListEntry entry = e.Item as ListEntry;
        CharacterColumnHeader column = Columns[e.ColumnIndex] as CharacterColumnHeader;
        if (entry == null || column == null) { e.DrawDefault = true; return; }
        object row = entry.GetRowObject();
        if (renderer != null && renderer.DrawSubItem(e, e.Graphics, e.Bounds, row)) return;
        if (column.CheckBoxes && checkBoxRenderer.DrawSubItem(e, e.Graphics, e.Bounds, row)) return;
        bool selected = SelectedIndices.Contains(e.ItemIndex);
        Rectangle bounds = e.Bounds;
        e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, bounds);
        bounds = column.GetContentBounds(bounds);
        if (e.ColumnIndex == 0)
        {
            bounds = DrawTreePart(e.Graphics, bounds, row);
            Image image = SmallImageList == null ? null : entry.ImageIndex >= 0 ? SmallImageList.Images[entry.ImageIndex] : SmallImageList.Images[entry.ImageKey];
            if (image != null)
            {
                e.Graphics.DrawImage(image, bounds.X, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                bounds.X += image.Width + 2;
                bounds.Width -= image.Width + 2;
                image.Dispose();
            }
        }
        TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, bounds, selected ? SystemColors.HighlightText : entry.ForeColor,
            TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
    }

    /// <summary>
    /// 画第一列中属于树的部分（缩进与展开标记），返回余下的范围。
    /// </summary>
    protected virtual Rectangle DrawTreePart(Graphics graphics, Rectangle bounds, object row) => bounds;

    #endregion

    #region Cell editing

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        ListViewHitTestInfo hit = HitTest(e.Location);
        if (hit.Item is ListEntry entry && hit.SubItem != null)
            ClickCell(entry, entry.SubItems.IndexOf(hit.SubItem), e.Location);
    }

    /// <summary>
    /// 单击一个单元格：切换复选框，或在单击编辑时开始编辑（单击处理方法可取消）。
    /// </summary>
    /// <param name="entry">行。</param>
    /// <param name="columnIndex">列号。</param>
    /// <param name="location">单击的位置。</param>
    internal virtual void ClickCell(ListEntry entry, int columnIndex, Point location)
    {
        CharacterColumnHeader column = Columns[columnIndex] as CharacterColumnHeader;
        if (column == null) return;
        if (column.CheckBoxes)
        {
            CellHitInfo hit = new CellHitInfo();
            using (Graphics g = CreateGraphics())
                checkBoxRenderer.HitTest(g, hit, column, entry.SubItems[columnIndex].Bounds, location.X, location.Y);
            if (hit.Cell == CellPart.CheckBox && column.IsEditable)
                SetItemCheckState(entry.GetRowObject(), column.GetCheckState(entry.GetRowObject()) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
            return;
        }
        if (CellEditActivation != CellEditMode.SingleClick && cellClickHandler == null) return;
        CellClickEventArgs args = new CellClickEventArgs(entry, column, !column.CanEdit());
        cellClickHandler?.Invoke(this, args);
        if (!args.Cancel) EditCell(entry, column);
    }

    /// <summary>
    /// 在单元格上打开编辑框；回车或离开时写回，Esc 放弃。
    /// </summary>
    internal void EditCell(ListEntry entry, CharacterColumnHeader column)
    {
        FinishCellEdit(false);
        editedEntry = entry;
        editedColumn = column;
        cellEditor = new TextBox { Bounds = entry.SubItems[column.Index].Bounds, Text = Convert.ToString(column.GetValue(entry.GetRowObject())), Font = Font };
        cellEditor.KeyDown += (sender, e) =>
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) FinishCellEdit(e.KeyCode == Keys.Return);
        };
        cellEditor.LostFocus += (sender, e) => FinishCellEdit(true);
        Controls.Add(cellEditor);
        cellEditor.Focus();
        cellEditor.SelectAll();
    }

    /// <summary>
    /// 正在使用的编辑框。
    /// </summary>
    internal TextBox GetCellEditor() => cellEditor;

    /// <summary>
    /// 关闭编辑框；commit 为 true 时把文字经列的写值方法写回模型对象。
    /// </summary>
    internal void FinishCellEdit(bool commit)
    {
        TextBox editor = cellEditor;
        if (editor == null) return;
        cellEditor = null;
        if (commit) editedColumn.PutValue(editedEntry.GetRowObject(), editor.Text);
        Controls.Remove(editor);
        editor.Dispose();
        Update(editedEntry.GetRowObject());
    }

    #endregion
}
