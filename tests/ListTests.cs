using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ListTests
{
    private sealed class Row
    {
        public string Name;
        public int Strokes;
        public bool On;
        public List<Row> Children = new List<Row>();
        public Row(string name, int strokes, bool on = false) { Name = name; Strokes = strokes; On = on; }
    }

    private sealed class NameFilter : FilterBase
    {
        public bool Accepts(object item) => ((Row)item).Name != "乙";
    }

    private static Form Show(CharacterListView list, params CharacterColumnHeader[] columns)
    {
        Form form = new Form { Size = new Size(400, 300) };
        list.Dock = DockStyle.Fill;
        list.View = View.Details;
        list.OwnerDraw = true;
        list.AllColumns.AddRange(columns);
        list.GetColumns().AddRange(columns);
        form.Controls.Add(list);
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static string[] Texts(CharacterListView list) => list.GetItems().Select(entry => entry.Text).ToArray();

    [Fact]
    public void ModelsAreShownSortedGroupedAndFiltered()
    {
        CharacterListView list = new CharacterListView();
        CharacterColumnHeader name = new CharacterColumnHeader();
        ItemBinder<Row> binder = new ItemBinder<Row>(name);
        binder.SetValueGetter(row => row.Name);
        binder.SetKeySelector(row => row.Strokes);
        name.SetGroupNameProvider(key => key + "画");
        using (Show(list, name))
        {
            list.SetItems(new[] { new Row("丁", 2), new Row("一", 1), new Row("乙", 1), new Row("丈", 3) });
            list.Sort(name);
            Assert.Equal(new[] { "一", "乙", "丁", "丈" }, Texts(list));
            Assert.Equal(new[] { "1画", "2画", "3画" }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header).ToArray());
            Assert.Same(list.Groups[0], list.GetItems()[1].Group);
            list.SetFilter(new NameFilter());
            Assert.Equal(new[] { "一", "丁", "丈" }, Texts(list));
            list.SetShowGroups(false);
            Assert.Empty(list.Groups);
            Assert.Equal("丁", ((Row)list.GetModelObject(1)).Name);
        }
    }

    [Fact]
    public void CheckBoxColumnIsToggledByClickAndBulkChecked()
    {
        CheckedListViewBase list = new CheckedListViewBase();
        CharacterColumnHeader name = new CharacterColumnHeader();
        CharacterColumnHeader on = new CharacterColumnHeader { Width = 60 };
        on.CheckBoxes = true;
        new ItemBinder<Row>(name).SetValueGetter(row => row.Name);
        ItemBinder<Row> onBinder = new ItemBinder<Row>(on);
        onBinder.SetValueGetter(row => row.On);
        onBinder.SetSetter((row, value) => row.On = (bool)value);
        Row[] rows = { new Row("一", 1, true), new Row("二", 2), new Row("三", 3) };
        using (Show(list, name, on))
        {
            list.SetItems(rows);
            Assert.True(list.CanCheck());
            Rectangle cell = list.GetItems()[1].SubItems[1].Bounds;
            list.ClickCell(list.GetItems()[1], 1, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            Assert.True(rows[1].On);
            list.SetCheckedItems(new[] { rows[2] });
            Assert.Equal(new[] { false, false, true }, rows.Select(row => row.On).ToArray());
        }
    }

    [Fact]
    public void SingleClickEditIsWrittenBackUnlessCancelled()
    {
        CharacterListView list = new CharacterListView { CellEditActivation = CharacterListView.CellEditMode.SingleClick };
        CharacterColumnHeader name = new CharacterColumnHeader { Width = 100 };
        CharacterColumnHeader fixedColumn = new CharacterColumnHeader { Width = 100 };
        ItemBinder<Row> binder = new ItemBinder<Row>(name);
        binder.SetValueGetter(row => row.Name);
        binder.SetSetter((row, value) => row.Name = (string)value);
        fixedColumn.SetTextProvider(row => ((Row)row).Strokes);
        Row row0 = new Row("一", 1);
        using (Show(list, name, fixedColumn))
        {
            list.SetItems(new[] { row0 });
            list.ClickCell(list.GetItems()[0], 1, Point.Empty);
            Assert.Null(list.GetCellEditor());
            list.ClickCell(list.GetItems()[0], 0, Point.Empty);
            list.GetCellEditor().Text = "壹";
            list.FinishCellEdit(true);
            Assert.Equal("壹", row0.Name);
            Assert.Equal("壹", list.GetItems()[0].Text);
            list.SetCellClickHandler((sender, e) => e.Cancel = true);
            list.ClickCell(list.GetItems()[0], 0, Point.Empty);
            Assert.Null(list.GetCellEditor());
        }
    }

    [Fact]
    public void TreeExpandsThroughItsGettersAndFindsParents()
    {
        CheckedGroupView tree = new CheckedGroupView();
        CharacterColumnHeader name = new CharacterColumnHeader();
        name.SetTextProvider(row => ((Row)row).Name);
        tree.SetCanExpandGetter(new CheckedGroupView.CanExpandGetter(row => ((Row)row).Children.Count > 0));
        tree.SetChildrenGetter(row => ((Row)row).Children);
        Row root = new Row("木", 4);
        root.Children.Add(new Row("林", 8));
        root.Children.Add(new Row("森", 12));
        using (Show(tree, name))
        {
            tree.SetRoots(new[] { root, new Row("水", 4) });
            Assert.Equal(new[] { "木", "水" }, Texts(tree));
            tree.Expand(root);
            Assert.Equal(new[] { "木", "林", "森", "水" }, Texts(tree));
            Assert.Same(root, tree.GetOwner(root.Children[1]));
            Assert.Null(tree.GetOwner(root));
            Assert.Equal(4, tree.VirtualListSize);
            Rectangle cell = tree.GetItems()[0].SubItems[0].Bounds;
            tree.ClickCell(tree.GetItems()[0], 0, new Point(cell.X + 5, cell.Y + 5));
            Assert.Equal(new[] { "木", "水" }, Texts(tree));
        }
    }

    [Fact]
    public void BindingListChangesReachListViewHost()
    {
        ListViewHost host = new ListViewHost();
        CharacterColumnHeader name = new CharacterColumnHeader();
        name.SetTextProvider(row => ((Row)row).Name);
        BindingList<Row> rows = new BindingList<Row> { new Row("一", 1), new Row("三", 3) };
        using (Show(host, name))
        {
            host.DataSource = rows;
            rows.Insert(1, new Row("二", 2));
            Assert.Equal(new[] { "一", "二", "三" }, Texts(host));
            rows[0].Name = "壹";
            rows.ResetItem(0);
            Assert.Equal("壹", host.GetItems()[0].Text);
            rows.RemoveAt(2);
            Assert.Equal(new[] { "壹", "二" }, Texts(host));
        }
    }

    [Fact]
    public void TilePainterDrawsATileOnlyInTileView()
    {
        using (ResultListView list = new ResultListView())
        using (Bitmap bitmap = new Bitmap(64, 64))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            list.SetContext(new BlockContext(Path.GetTempPath()));
            DataItem item = new DataItem();
            item.SetCodePoint(0x6C49);
            list.SetItems(new[] { item });
            DrawListViewItemEventArgs e = new DrawListViewItemEventArgs(graphics, list.GetItems()[0], new Rectangle(0, 0, 64, 64), 0, 0);
            list.SetView(View.Details);
            Assert.False(list.GetProvider().DrawItem(e, graphics, e.Bounds, item));
            list.SetView(View.Tile);
            Assert.True(list.GetProvider().DrawItem(e, graphics, e.Bounds, item));
            int fill = 0, ink = 0;
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 64; y++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (c.ToArgb() == Color.LemonChiffon.ToArgb()) fill++;
                    else if (c.GetBrightness() < 0.3f) ink++;
                }
            Assert.True(fill > 1000, "tile background");
            Assert.True(ink > 50, "glyph and description");
        }
    }

    [Fact]
    public void ResultListKeepsTheFormOrderOrSortsByCodeOrGroupsByBlock()
    {
        using (ResultListView list = new ResultListView())
        {
            list.SetItems(new[] { 0x6C49, 0x3400, 0x4E00 }.Select(code => { DataItem item = new DataItem(); item.SetCodePoint(code); return item; }).ToList());
            list.SetComparer(Comparer<ListEntry>.Create((x, y) => -ResultListView.CharacterOrder.Compare(((DataItem)x.GetData()).GetCode(), ((DataItem)y.GetData()).GetCode())));
            Assert.Equal(new[] { "汉", "一", "㐀" }, Texts(list));
            list.SetSortMode(1);
            Assert.Equal(new[] { "㐀", "一", "汉" }, Texts(list));
            list.SetSortMode(2);
            Assert.Equal(new[] { "一", "汉", "㐀" }, Texts(list));
            Assert.Equal(new[] { UnihanBlocks.GetBlockName(Dict.UnihanBlock.UnifiedCjk), UnihanBlocks.GetBlockName(Dict.UnihanBlock.ExtA) }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header).ToArray());
            list.SetSortMode(0);
            Assert.Equal(new[] { "汉", "一", "㐀" }, Texts(list));
            Assert.Empty(list.Groups);
        }
    }

    [Fact]
    public void GlyphBinderCountsRowsAndSwitchesTheView()
    {
        using (ResultListView list = new ResultListView())
        using (TextBox counter = new TextBox())
        {
            ToolStripDropDownButton viewButton = new ToolStripDropDownButton(), optionButton = new ToolStripDropDownButton();
            GlyphBinder binder = new GlyphBinder(list, viewButton, optionButton);
            binder.Attach(counter);
            DataItem item = new DataItem();
            item.SetCodePoint(0x4E00);
            list.SetItems(new[] { item, item });
            Assert.Equal("2", counter.Text);
            list.ClearItems();
            Assert.Equal("0", counter.Text);
            viewButton.DropDownItems[1].PerformClick();
            Assert.Equal(View.List, list.GetView());
        }
    }
}
