using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;

public class LookupTests
{
    private static string[] Results(KanjiLookupForm form) =>
        Field<ResultListView>(form, "listView1").GetItems().Select(entry => entry.Text).OrderBy(text => text, StringComparer.Ordinal).ToArray();

    private static string[] Search(KanjiLookupForm form, string query)
    {
        Field<QueryComboBox>(form, "comboBox1").Text = query;
        Call(form, "searchButton_Click", form, EventArgs.Empty);
        return Results(form);
    }

    // 打开主窗口，从工具菜单打开部件查字窗体，交给 test。
    private static void WithForm(Action<LookupForm, KanjiLookupForm> test)
    {
        using (LookupForm main = Program.CreateMainWindow(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())))
        {
            main.Show();
            ToolStripMenuItem tools = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
            tools.DropDownItems.Cast<ToolStripItem>().First(item => item.Text.StartsWith("按部件查字")).PerformClick();
            Application.DoEvents();
            KanjiLookupForm form = main.OwnedForms.OfType<KanjiLookupForm>().Single();
            test(main, form);
            form.Close();
            main.Close();
        }
    }

    [Fact]
    public void TwoComponentsFindTheCharactersHoldingBoth()
    {
        WithForm((main, form) =>
        {
            Assert.Equal("保凍厢呆味咊和咪咻啾喳嗓嘛噢堡嫩廂想懒懶敕整昧晰曦杏束東枯枱架枷柏查柯格桌桐桔桿梧棍棟棠椅植楣極楷榄榔榕槍槓槽樂樞樟樱樽橋橡檔檯檳"
                + "櫃欖渣湘濑瀨爍相眛睏睐睞睬瞇硃碴磨礎种积程税稠稽稿積穎穗箱粘糊糖糗糙糟糧糰藥蛛蜥蟋褒誅誘課謀謎诛诱课谋谜賴赖踩蹂辣速酥陳霜鞦頹顆類颓颖颗香馨麯黏",
                string.Concat(Search(form, "木口")));
            Assert.Equal("137", Field<TextBox>(form, "textBox1").Text);
            Assert.Equal("木口", Field<QueryComboBox>(form, "comboBox1").Items[0]);
            ResultListView results = Field<ResultListView>(form, "listView1");
            results.FocusedItem = results.GetItems().First(entry => entry.Text == "味");
            Call(form, "resultList_ItemActivate", results, EventArgs.Empty);
            Assert.Equal("味", main.GetQueryText());
            Field<ToolStripComboBox>(form, "toolStripComboBox1").SelectedIndex = 1;
            Assert.Equal(1, form.GetContext().GetUserSettings().GetResultSortIndex());
            Assert.Equal(new[] { "河" }, Search(form, "氵可"));
        });
    }

    [Fact]
    public void ComponentListGroupsByScoreAndAppendsToTheQuery()
    {
        WithForm((main, form) =>
        {
            Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Application.DoEvents();
            ResultListView candidates = Field<ResultListView>(form, "listView2");
            Field<ToolStripComboBox>(form, "toolStripComboBox2").SelectedIndex = 2;
            Assert.Equal(new[] { "常用部件（200 字以上）", "一般部件（50 至 200 字）", "少用部件（不到 50 字）" },
                candidates.Groups.Cast<ListViewGroup>().Select(group => group.Header).ToArray());
            Assert.Equal("口", candidates.GetItems()[0].Text);
            Assert.Equal("327", ((DataItem)candidates.GetModelObject(0)).GetDescription());
            candidates.FocusedItem = candidates.GetItems().First(entry => entry.Text == "木");
            Field<QueryComboBox>(form, "comboBox1").Text = "口";
            Call(form, "candidateList_ItemActivate", candidates, EventArgs.Empty);
            Assert.Equal("口木", Field<QueryComboBox>(form, "comboBox1").Text);
        });
    }

    [Fact]
    public void QueryTextGivesComponentsWithRepeatCounts()
    {
        WithForm((main, form) =>
        {
            Func<string, object> build = text => { Field<QueryComboBox>(form, "comboBox1").Text = text; return Call(form, "BuildQuery"); };
            Func<object, string> entries = query => string.Join(" ", Field<CodePointEntry[]>(query, "Entries")
                .Select(entry => char.ConvertFromUtf32(entry.GetCode()) + entry.GetCount()));
            Assert.Equal("木0 口1", entries(build("口口木")));
            Assert.Equal("木0 口2", entries(build("口3 木")));
            Assert.Equal("口3", entries(build("口9")));
            Assert.Equal("口0 木0", entries(build("口 x2 ★木")));
            Assert.False((bool)Call(build("ab★ 12"), "IsValid"));
            Assert.True((bool)Call(build("口"), "IsValid"));
        });
    }

    [Fact]
    public void OptionsScopeAndBlocksFilterTheResults()
    {
        WithForm((main, form) =>
        {
            Field<CheckBox>(form, "checkBox3").Checked = false;
            Field<CheckBox>(form, "checkBox1").Checked = false;
            Assert.Equal(new[] { "呆", "杏", "束" }, Search(form, "木口"));
            Field<CheckBox>(form, "checkBox1").Checked = true;
            string[] all = Search(form, "言");
            Field<CheckBox>(form, "checkBox6").Checked = false;
            string[] traditional = Search(form, "言");
            Assert.Contains("語", traditional);
            Assert.DoesNotContain("语", traditional);
            Assert.Contains("语", all);
            Field<CheckBox>(form, "checkBox8").Checked = false;
            Assert.Equal(traditional, Results(form));
            Assert.Empty(Search(form, "言"));
            Assert.Equal("0", Field<TextBox>(form, "textBox1").Text);
        });
    }

    [Fact]
    public void UserIndexLineMayRepeatACharacter()
    {
        string file = Path.Combine(NewFolder(), "userindex.txt");
        File.WriteAllLines(file, new[] { "甲 乙 甲", "丙 乙" }, System.Text.Encoding.UTF8);
        System.Collections.Generic.Dictionary<int, int> index = ResourceLoader.ReadWordIndex(file);
        Assert.Equal(new[] { 1, 1, 1 }, "甲乙丙".Select(c => index[c]));
    }
}
