using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static TestHelpers;

public class XmlBrowserTests
{
    private static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sample-config.xml");

    private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

    // 对弹出的文件对话框填入文件名并确定（等它显示两秒：Mono 的对话框在列出文件时确定会死锁）。
    private static void Answer(string path)
    {
        int ticks = 0;
        Form dialog = null;
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            if (dialog != null)
            {
                if (!dialog.Visible) timer.Dispose();
                return;
            }
            dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && form.AcceptButton != null);
            if (dialog == null || ++ticks < 20)
            {
                dialog = null;
                return;
            }
            All(dialog).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            dialog.BeginInvoke((MethodInvoker)((Button)dialog.AcceptButton).PerformClick);
        };
        timer.Start();
    }

    private static ListEntry Row(CheckedGroupView list, string label) => list.GetItems().First(entry => entry.Text == label);

    [Fact]
    public void OpenChangeSaveAndReopenTheSample()
    {
        string saved = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        using (XmlBrowserForm form = new XmlBrowserForm())
        {
            form.Show();
            Application.DoEvents();
            CheckedGroupView list = Field<CheckedGroupView>(form, "nodeListView");
            Answer(Sample);
            form.ExecuteCommand(StringTable.Get(1483920632), null);
            list.Expand(list.Objects[0]);
            Assert.Equal("4", Row(list, "导航栏位置").SubItems[1].Text);

            list.ClickCell(Row(list, "导航栏位置"), 1, default);
            ContextMenuStrip menu = Field<ContextMenuStrip>(form, "valueMenu");
            ToolStripItem maximum = menu.Items.Cast<ToolStripItem>().First(item => (string)item.Tag == "8");
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(maximum) });
            list.ClickCell(Row(list, "标题"), 1, default);
            list.GetCellEditor().Text = "新标题";
            list.FinishCellEdit(true);
            form.ExecuteCommand(StringTable.Get(1483920602), (IDocumentNode)Row(list, "导航栏").GetRowObject());
            form.ExecuteCommand("add", (IDocumentNode)list.Objects[1]);
            Answer(saved);
            form.ExecuteCommand(StringTable.Get(1483928182), null);
            Assert.Equal(saved, Field<string>(form, "fileName"));

            Answer(saved);
            form.ExecuteCommand(StringTable.Get(1483920632), null);
            list.Expand(list.Objects[0]);
            Assert.Equal("8", Row(list, "导航栏位置").SubItems[1].Text);
            Assert.Equal("新标题", Row(list, "项目").SubItems[1].Text);
            Assert.Equal("false", Row(list, "导航栏").SubItems[1].Text);
            list.Expand(list.Objects[1]);
            Assert.Equal(4, ((IXmlNodeWrapper)list.Objects[1]).Children().Cast<object>().Count());
        }
        File.Delete(saved);
    }

    [Fact]
    public void SaveNeedsADocumentAndABrokenFileIsReported()
    {
        string first = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        string broken = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        File.WriteAllText(broken, "<project title=\"x\">");
        using (XmlBrowserForm form = new XmlBrowserForm())
        {
            form.Show();
            Application.DoEvents();
            int boxes = 0;
            var closer = CloseMessageBoxes(() => boxes++);
            // 还没有文档时保存不问文件名，这个回答留给“新建”
            Answer(first);
            form.ExecuteCommand(StringTable.Get(1483928182), null);
            Assert.False(File.Exists(first));
            form.ExecuteCommand(StringTable.Get(1483920629), null);
            string name = Field<string>(form, "fileName");
            XmlElement root = Field<XmlElement>(form, "rootElement");
            Answer(broken);
            form.ExecuteCommand(StringTable.Get(1483920632), null);
            closer.Dispose();
            Assert.Equal(1, boxes);
            Assert.Equal(name, Field<string>(form, "fileName"));
            Assert.Same(root, Field<XmlElement>(form, "rootElement"));
        }
        File.Delete(broken);
    }

    [Fact]
    public void EachValueKindKeepsItsRule()
    {
        XmlDocument document = new XmlDocument();
        document.Load(Sample);
        XmlElement column = (XmlElement)document.SelectSingleNode("project/columns/column");
        void Check(ConfigEntry entry, string[] good, string[] bad)
        {
            foreach (string value in good)
            {
                entry.SetValue(column, value);
                Assert.Equal(value, entry.GetValue(column));
            }
            foreach (string value in bad)
            {
                Assert.Throws<FormatException>(() => entry.SetValue(column, value));
                Assert.Equal(good.Last(), entry.GetValue(column));
            }
        }
        // 单选与多选：列的值或序号（从 1 起）
        Check(new ValueEntry("a", "", "", "", EntryKind.Boolean_Value), new[] { "拼音", "4" }, new[] { "5", "0", "无此列" });
        Check(new ValueEntry("b", "", "", "", EntryKind.Only_Values), new[] { "1;拼音", "字头,2" }, new[] { "1,无此列" });
        Check(new ValueEntry("c", "", "", "", EntryKind.WebColor_Value), new[] { "red", "#FF4500" }, new[] { "notacolor" });
        Check(new ValueEntry("d", "", "", "", EntryKind.Natural_Number), new[] { "8", "0" }, new[] { "-1", "1.5" });
        Check(new ValueEntry("e", "", "", "", EntryKind.Rational_Number), new[] { "0", "1.5" }, new[] { "-1", "x" });
        Check(new FlaggedEntry("f", "", "", ""), new[] { "true", "false" }, new[] { "yes" });
        Check(new ConfigEntry("g", "", "", ""), new[] { "任意文字" }, new string[0]);
        // 空值删除属性
        new ConfigEntry("type", "", "", "").SetValue(column, " ");
        Assert.False(column.HasAttribute("type"));
    }
}
