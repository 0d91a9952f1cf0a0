using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;

public class SearchTests
{
    private static string Groups(ListView list) => string.Join(",", list.Groups.Cast<ListViewGroup>().Select(group => group.Header));

    private static void Wait(Func<bool> done)
    {
        for (int i = 0; i < 50 && !done(); i++)
        {
            Thread.Sleep(50);
            Application.DoEvents();
        }
    }

    private static CharacterSearchForm Open(LookupForm main) => OpenTool<CharacterSearchForm>(main, "按读音查字(&S)");

    [Fact]
    public void TypedSyllableWithToneListsItsCharacters()
    {
        using (LookupForm main = ShowMain())
        {
            CharacterSearchForm form = Open(main);
            ResultListView results = Find<ResultListView>(form, "res");
            TextBox syllable = Find<TextBox>(form, "txtCat");
            form.Activate();
            syllable.Focus();
            syllable.Text = "ma3";
            Wait(() => results.GetItemCount() > 0);
            Assert.Equal("玛瑪码碼蚂螞馬马㐷", Codes(results));
            Assert.Equal("9", Find<TextBox>(form, "txtTotal").Text);
            Assert.Equal("ma3", syllable.Text);
            Find<Button>(form, "btnOK").PerformClick();
            Find<Button>(form, "btnOK").PerformClick();
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(results, new object[] { EventArgs.Empty });
            Assert.Equal("瑪", main.GetQueryText());
            main.Close();
        }
    }

    [Fact]
    public void TonesModeBlocksAndOrders()
    {
        using (LookupForm main = ShowMain())
        {
            CharacterSearchForm form = Open(main);
            ResultListView results = Find<ResultListView>(form, "res");
            form.SelectCharacter("ma");
            Assert.Contains("妈", Codes(results));
            Assert.Contains("马", Codes(results));
            Find<ListView>(form, "lsvBlk").Items[2].Checked = false;
            Assert.Contains("妈", Codes(results));
            Assert.DoesNotContain("马", Codes(results));
            form.SelectCharacter("bia2");
            Assert.Empty(results.GetItems());
            Assert.Equal("0", Find<TextBox>(form, "txtTotal").Text);

            // 只选“參見”排除只属简体的字，只选“同音”排除只属繁体的字。
            form.SelectCharacter("ma3");
            Find<CheckBox>(form, "chkSyn").Checked = false;
            Assert.Equal("瑪碼螞馬", Codes(results));
            Find<CheckBox>(form, "chkSyn").Checked = true;
            Find<CheckBox>(form, "chkXrf").Checked = false;
            Assert.Equal("玛码蚂马㐷", Codes(results));
            Find<CheckBox>(form, "chkXrf").Checked = true;
            Find<CheckBox>(form, "chkSerAll").Checked = false;
            Assert.Empty(results.GetItems());
            Find<ListView>(form, "lsvSer").FindItemWithText(UnihanBlocks.GetBlockName(Dict.UnihanBlock.ExtA)).Checked = true;
            Assert.Equal("㐷", Codes(results));
            Find<CheckBox>(form, "chkSerAll").Checked = true;

            ToolStripComboBox order = ((ToolStrip)Find<TabPage>(form, "tabPage1").Controls["toolStrip1"]).Items.OfType<ToolStripComboBox>().Single();
            string[] groups = { "中日韩统一表意文字,扩展A区", "m", "a", "3筆,ma", "3筆,5筆,7筆,8筆,9筆,10筆,14筆,15筆,16筆" };
            for (int i = 0; i < groups.Length; i++)
            {
                order.SelectedIndex = i;
                Assert.Equal(groups[i], Groups(results));
            }
            form.SelectCharacter("ma");
            order.SelectedIndex = 0;
            Assert.Equal("妈媽抹吗嗎嘛痲蔴麻玛瑪码碼蚂螞馬马傌罵骂吗嗎嘛妈媽麻㐷", Codes(results));
            main.Close();
        }
    }

    [Fact]
    public void FailedLoadAndEmptyQueryAreReported()
    {
        using (LookupForm main = ShowMain())
        {
            int boxes = 0;
            var closer = CloseMessageBoxes(() => boxes++);
            ArchiveReader archive = ResourceLoader.GetArchive();
            ResourceLoader.UseArchive(ResourceLoader.OpenPackage("parts.zip"));
            try
            {
                Assert.Null(Open(main));
            }
            finally
            {
                ResourceLoader.UseArchive(archive);
            }
            Assert.Equal(1, boxes);
            CharacterSearchForm form = Open(main);
            Find<Button>(form, "button1").PerformClick();
            Assert.Equal(2, boxes);
            Assert.Empty(Find<ResultListView>(form, "res").GetItems());
            closer.Stop();
            main.Close();
        }
    }
}
