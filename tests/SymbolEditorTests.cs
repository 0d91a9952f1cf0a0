using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;
using Group = CharacterMap.SymbolGroup;

public class SymbolEditorTests
{
    private static string TempFile(string text)
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".tpt");
        File.WriteAllText(path, text);
        return path;
    }

    // 模态窗口打开时由计时器作答：EntryDialog、TextInputDialog、文件对话框填入内容并确定，其后的消息框关闭。
    private static void Answer(params string[] texts)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (dialog == null) return;
            if (dialog is EntryDialog)
            {
                timer.Stop();
                Field<TextBox>(dialog, "textBoxCharacter").Text = texts[0];
                Field<TextBox>(dialog, "textBoxDictionary").Text = texts[1];
                Field<Button>(dialog, "buttonOK").PerformClick();
            }
            else if (dialog is TextInputDialog)
            {
                Field<RichTextBox>(dialog, "rtbWords").Text = string.Join("\n", texts);
                Field<Button>(dialog, "okButton").PerformClick();
            }
            else if (dialog.Controls.OfType<Button>().Any(b => b.Text == "Open"))
            {
                timer.Stop();
                // Mono 的文件对话框：第二个（普通）组合框是文件名
                dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).Last().Text = texts[0];
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            }
            else
            {
                timer.Stop();
                dialog.Close();
            }
        };
        timer.Start();
    }

    // 工具栏按钮按下（Mono 的 PerformClick 不引发工具栏的 ItemClicked）
    private static void Click(object form, string strip, string item)
    {
        ToolStrip bar = Field<ToolStrip>(form, strip);
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(bar, new object[] { new ToolStripItemClickedEventArgs(bar.Items[item]) });
    }

    private static SymbolEditorForm Show(string path)
    {
        var form = new SymbolEditorForm(new CharacterMap());
        form.SetHost(new BlockContext(Path.GetTempPath()));
        form.SetFilePath(path);
        form.Show();
        Application.DoEvents();
        return form;
    }

    [Fact]
    public void TableOpensTakesAGroupAndWordsAndIsSavedAndReopened()
    {
        string path = TempFile("发\n\t發\n\t\t发展\n");
        using (SymbolEditorForm form = Show(path))
        {
            var tree = Field<CheckedGroupView>(form, "LVTagItems");
            Assert.Equal("发", tree.GetItems()[0].Text);
            Answer("后", "後");
            Click(form, "tspTagItem", "tslbAdd");
            var group = (Group)tree.SelectedObject;
            tree.Expand(group);
            tree.SelectedObject = group.TagItems[0];
            Answer("以後", "后来", "之后", "后来");
            Click(form, "tspSubItem", "tslbPastItem");
            Assert.Equal(3, Field<CharacterListView>(form, "LVSubItems").GetItemCount());
            Click(form, "tspMain", "tslbSave");
            form.Close();
        }
        using (SymbolEditorForm form = Show(path))
        {
            var table = Field<List<Group>>(form, "_ttags");
            Assert.Equal(new[] { "发", "后" }, table.Select(g => CharCodes.ToText(g.Tag)));
            Assert.Equal('後', table[1].TagItems[0].Tag);
            Assert.Equal(new[] { "以後", "后来", "之后" }, table[1].TagItems[0].Codes.Select(c => c.UsingTag));
        }
    }

    [Fact]
    public void RulesAreMovedRemovedAndMerged()
    {
        string path = TempFile("发\n\t發\n\t\t发展\n\t髮\n\t\t头发\n干\n\t幹\n\t\t干部\n");
        using (SymbolEditorForm form = Show(path))
        {
            var tree = Field<CheckedGroupView>(form, "LVTagItems");
            var table = Field<List<Group>>(form, "_ttags");
            Group fa = table[0], gan = table[1];
            tree.SelectedObject = gan;
            Click(form, "tspTagItem", "tslbMove");
            Assert.Equal(new[] { gan, fa }, table);
            tree.Expand(fa);
            tree.SelectedObject = fa.TagItems[1];
            Click(form, "tspTagItem", "tslbMerge");
            Assert.Equal("髮發", string.Concat(fa.TagItems.Select(s => CharCodes.ToText(s.Tag))));

            tree.SelectedObject = fa.TagItems[1];
            Click(form, "tspTagItem", "tslbRemove");
            Assert.Single(fa.TagItems);
            tree.SelectedObject = gan;
            Click(form, "tspTagItem", "tslbRemove");
            Assert.Equal(new[] { fa }, table);

            Answer(TempFile("发\n\t發\n\t\t发财\n后\n\t後\n"));
            Click(form, "tspMain", "tslbMergeOpen");
            Assert.Equal("髮發", string.Concat(fa.TagItems.Select(s => CharCodes.ToText(s.Tag))));
            Assert.Equal(2, tree.GetItemCount() - fa.TagItems.Count);
            Assert.Equal(TempText(table), File.ReadAllText(path));
        }
    }

    [Fact]
    public void SearchGoesOnFromAnOpenGroupToItsRuleForTheSameCharacter()
    {
        using (SymbolEditorForm form = Show(TempFile("乾\n\t乾\n\t干\n著\n\t著\n")))
        {
            var tree = Field<CheckedGroupView>(form, "LVTagItems");
            Group qian = Field<List<Group>>(form, "_ttags")[0];
            tree.Expand(qian);
            tree.SelectedObject = qian;
            Field<ToolStripTextBox>(form, "txtSearch").Text = "乾";
            Click(form, "tspMain", "tslbFind");
            Assert.Same(qian.TagItems[0], tree.SelectedObject);
        }
    }

    [Fact]
    public void TableWithAWordBeforeAnyGroupIsRefused()
    {
        Assert.Throws<DataFormatException>(() => Group.Deserialize(TempFile("\t\t无分组\n")));
    }

    private static string TempText(List<Group> table)
    {
        string path = TempFile("");
        Group.Serialize(path, table);
        return File.ReadAllText(path);
    }
}
