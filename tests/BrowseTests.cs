using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;

public class BrowseTests
{
    private static void Select(CharacterListView list, int index)
    {
        list.FocusedItem = list.GetItems()[index];
        list.SetSelectedIndex(index);
    }

    private static void Activate(ListView list, int index)
    {
        list.FocusedItem = list.Items[index];
        typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
    }

    [Fact]
    public void RadicalAndStrokeRangeListTheCharactersAndOpenOne()
    {
        using (LookupForm main = ShowMain())
        {
            CharacterBrowserForm form = OpenTool<CharacterBrowserForm>(main, "按部首查字(&B)");
            ResultListView results = Find<ResultListView>(form, "resultListView");
            Select(Find<CharacterListView>(form, "sourceListView"), 8);
            Find<RadioButton>(form, "rangeRadioButton").Checked = true;
            Find<NumericUpDown>(form, "rangeEndBox").Value = 3;
            Find<NumericUpDown>(form, "rangeStartBox").Value = 2;
            Assert.Equal("㐷什仁仄仅仆仇今介仍从仑仓仔仕他仗付仙仝仟代令以仪们", Codes(results));
            Assert.Equal("26", Find<TextBox>(form, "countTextBox").Text);
            Find<Button>(form, "nextButton").PerformClick();
            Assert.Equal("38", Find<TextBox>(form, "countTextBox").Text);
            Assert.Contains("伏", Codes(results));
            Assert.DoesNotContain("什", Codes(results));
            Find<Button>(form, "collectButton").PerformClick();
            Activate(results, Codes(results).IndexOf("他"));
            Assert.Equal("他", main.GetQueryText());
            main.Close();
        }
    }

    [Fact]
    public void QueryStrokesBlocksModeAndSortRules()
    {
        using (LookupForm main = ShowMain())
        {
            CharacterBrowserForm form = OpenTool<CharacterBrowserForm>(main, "按部首查字(&B)");
            CharacterListView radicals = Find<CharacterListView>(form, "sourceListView");
            ResultListView results = Find<ResultListView>(form, "resultListView");
            TextBox query = Find<TextBox>(form, "queryTextBox");
            query.Text = "4";
            Assert.Contains("水", Codes(radicals));
            Assert.All(radicals.GetItems(), entry => Assert.Equal(4, ((CodePointInfo)entry.GetRowObject()).GetSortKey()));
            foreach (string text in new[] { "河", "shui", "SHUI" })
            {
                query.Text = text;
                Assert.Equal("水", Codes(radicals));
            }
            foreach (string text in new[] { "18", "xyz" })
            {
                query.Text = text;
                Assert.Empty(radicals.GetItems());
            }
            query.Text = string.Empty;

            // 人部全部：繁简两者都有；只收“已收字”排除只属简体的字，只收“未指定字源”排除只属繁体的字。
            Select(radicals, 8);
            Assert.Contains("们", Codes(results));
            Assert.Contains("們", Codes(results));
            Find<CheckBox>(form, "unassignedCheckBox").Checked = false;
            Assert.DoesNotContain("们", Codes(results));
            Assert.Contains("們", Codes(results));
            Find<CheckBox>(form, "unassignedCheckBox").Checked = true;
            Find<CheckBox>(form, "collectedCheckBox").Checked = false;
            Assert.Contains("们", Codes(results));
            Assert.DoesNotContain("們", Codes(results));

            CheckBox selectAll = Find<CheckBox>(form, "selectAllCheckBox");
            selectAll.Checked = false;
            Assert.Equal("0", Find<TextBox>(form, "countTextBox").Text);
            Find<ListView>(form, "blockListView").FindItemWithText(UnihanBlocks.GetBlockName(Dict.UnihanBlock.ExtA)).Checked = true;
            Assert.Equal(CheckState.Indeterminate, selectAll.CheckState);
            Assert.NotEmpty(results.GetItems());
            Assert.All(results.GetItems(), entry => Assert.Equal(Dict.UnihanBlock.ExtA, UnihanBlocks.GetBlock(((DataItem)entry.GetRowObject()).GetCodePoint())));

            ((ToolStrip)Find<TabPage>(form, "pickTabPage").Controls["toolStrip1"]).Items.OfType<ToolStripComboBox>().Single().SelectedIndex = 2;
            Assert.Equal(2, form.GetHost().GetSession().GetProfile().GetSortMode());
            Assert.True(results.ShowGroups);
            main.Close();
        }
    }
}
