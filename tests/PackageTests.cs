using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class PackageTests
{
    private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

    // 菜单项被单击（Mono 的 PerformClick 不经过没有显示的菜单）
    private static void Click(ToolStrip menu, string item) =>
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[item]) });

    [Fact]
    public void ShippedPackageShowsInItsDialog()
    {
        string settings = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        using (LookupForm main = Program.CreateMainWindow(settings))
        {
            ToolStripMenuItem packages = (ToolStripMenuItem)main.MainMenuStrip.Items["packagesMenu"];
            Assert.Equal("说文解字（节选）", packages.DropDownItems.Cast<ToolStripItem>().Single().Text);
        }
        EntryInfo info = EntryInfo.FindAll(ArchiveReader.DataDirectory).Single(p => p.Reader().GetPath().EndsWith("shuowen.qhp"));
        using (MainForm form = new MainForm())
        {
            form.Package(info);
            form.Show();
            Application.DoEvents();
            Assert.Equal("字典属性", form.Text);
            Assert.Equal("说文解字", Find<Label>(form, "titleLabel").Text);
            Assert.Equal("说文解字（节选）", Find<TextBox>(form, "fullNameTextBox").Text);
            Assert.Equal("许慎（东汉）", Find<TextBox>(form, "authorTextBox").Text);
            Assert.Equal("1.0", Find<TextBox>(form, "versionTextBox").Text);
            Assert.Equal(3, Find<TextBox>(form, "descriptionTextBox").Lines.Length);
            Assert.EndsWith("shuowen/", Find<TextBox>(form, "sourceTextBox").Text);
            Assert.Equal(32, Find<PictureBox>(form, "iconPictureBox").Image.Width);
            Assert.Equal(new[] { "五行", "说明", "象形字" }, Find<ComboBox>(form, "previewFileComboBox").Items.Cast<string>().OrderBy(s => s));

            CharacterListView columns = Find<CharacterListView>(form, "charactersListView");
            Assert.Equal(new[] { "字", "拼音", "部", "解说", "序号" }, columns.Objects.Cast<ColumnInfo>().Select(c => c.Name()));
            Assert.False(info.Reader().GetDetails().Columns[4].IsVisible);
            Click(columns.ContextMenuStrip, "checkAllItem");
            Assert.True(info.Reader().GetDetails().Columns.All(c => c.IsVisible));
            Click(columns.ContextMenuStrip, "uncheckAllItem");
            Assert.True(info.Reader().GetDetails().Columns.All(c => !c.IsVisible));

            CharacterListView filters = Find<CharacterListView>(form, "filtersListView");
            ItemFilter<bool>[] shown = filters.Objects.Cast<ItemFilter<bool>>().ToArray();
            Assert.Equal(new[] { "象形字", "五行" }, shown.Select(f => f.GetName()));
            Assert.True(shown[0].Evaluate('魚') && !shown[0].Evaluate('王'));

            Find<CheckBox>(form, "optionCheckBox").Checked = false;
            Assert.False(info.IsEnabled());
            form.Close();
        }
    }

    private static string Definition(string folder, string name, string body)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, "<Dictionary title='T'>" + body + "</Dictionary>");
        return path;
    }

    [Fact]
    public void DefinitionDefaultsAndErrors()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        const string infoType = "<InfoType url='e.xml'><Index><select nodes='/d/e'/></Index></InfoType>";

        // 没有列与模板：一个隐藏的默认列，属于默认模板；navitabpos 默认为 4
        ProjectDefinition plain = ProjectDefinition.Load(Definition(folder, "plain.xml", infoType));
        EntryDetails details = plain.Options;
        Assert.Equal("plain", details.Id());
        ColumnInfo column = details.Columns.Single();
        Assert.Equal("内容", column.Name());
        Assert.False(column.IsVisible);
        Assert.Equal(details.Templates()[0].Name(), column.GroupKey());
        Assert.Equal(4, plain.NavigationTabPosition);

        // 列的属性：1 起的 reset 序号变为 0 起，source 给出默认类型
        string columns = "<chminclude><property key='g' value='组'/></chminclude><Columns><Column key=' '/>"
            + "<Column key='a' reset='1,3,x' source='s' required='true' visible='no' style='color:red'/></Columns>";
        column = ProjectDefinition.Load(Definition(folder, "cols.xml", columns + infoType)).Options.Columns.Single();
        Assert.Equal(("0,2", "link", "g", "color:red"), (column.ResetList(), column.DataType, column.GroupKey(), column.Style()));
        Assert.True(column.IsRequired && !column.IsVisible);

        // 定义有误
        foreach (string bad in new[] {
            "<Columns><Column key=' '/></Columns>" + infoType,                   // 没有可用的列
            "",                                                                   // 没有 InfoType
            "<InfoType url='e.xml'/>",                                            // 没有提取方式
            infoType.Replace("<Index>", "<sort select='(('/><Index>"),           // 排序条件有误
            infoType.Replace("url=", "codepage='no-such' url="),                 // 编码不存在
        })
            Assert.Throws<XsltException>(() => ProjectDefinition.Load(Definition(folder, "bad.xml", bad)));
        File.WriteAllText(Path.Combine(folder, "bad2.xml"), "<Dictionary file='a/b'/>");
        Assert.Throws<XsltException>(() => ProjectDefinition.Load(Path.Combine(folder, "bad2.xml")));

        // 词典包：定义不是 XML 时为 ProjectException；没有定义时为 XsltException
        string package = Path.Combine(folder, "broken.qhp");
        using (ZipArchive zip = new ZipArchive(File.Create(package), ZipArchiveMode.Create))
        using (StreamWriter writer = new StreamWriter(zip.CreateEntry("broken.qhc").Open()))
            writer.Write("<Dictionary");
        Assert.Throws<ProjectException>(() => new EntryInfo(package).Reader().GetDetails());
        string empty = Path.Combine(folder, "empty.qhp");
        using (ZipArchive zip = new ZipArchive(File.Create(empty), ZipArchiveMode.Create)) zip.CreateEntry("x");
        Assert.Throws<XsltException>(() => new EntryInfo(empty).Reader().GetDetails());
        Directory.Delete(folder, true);
    }
}
