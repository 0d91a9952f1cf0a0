using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ScintillaNET;
using Xunit;
using static TestHelpers;

public class ConverterTests
{
    private static DualEditorForm OpenConverter(BlockContext context)
    {
        context.Load();
        DualEditorForm form = new DualEditorForm();
        form.SetHost(context);
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static BlockContext NewContext() => new BlockContext(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));

    /// <summary>每个字的样式，以空格分隔。</summary>
    private static string Marks(Scintilla editor)
    {
        var marks = new StringBuilder();
        int position = 0;
        foreach (int code in CharCodes.ToCodePoints(editor.Text))
        {
            marks.Append(editor.Styles.GetStyleAt(position)).Append(' ');
            position += Encoding.UTF8.GetByteCount(char.ConvertFromUtf32(code));
        }
        return marks.ToString().TrimEnd();
    }

    [Fact]
    public void ConvertsBothWaysWithTheirMarks()
    {
        using (DualEditorForm form = OpenConverter(NewContext()))
        {
            Scintilla result = Field<Scintilla>(form, "resultEditor");
            form.SetLeftText("学习汉字头发", ByteMode.Simplified);
            Assert.Equal("學習漢字頭髮", result.Text);
            Assert.Equal("0 0 0 0 12 11", Marks(result));
            form.SetLeftText("學習漢字頭髮", ByteMode.Traditional);
            Assert.Equal("学习汉字头发", result.Text);
            Assert.Equal("0 0 0 0 0 11", Marks(result));
        }
    }

    [Fact]
    public void MarkedCharacterSearchFindsTheWholeCharacterEitherWay()
    {
        using (var editor = new Scintilla { Text = "a·b\tc" })
        {
            EditorHelper.ApplyIndicatorStyle(new Range(1, 3, editor), 11);
            EditorHelper.ApplyIndicatorStyle(new Range(4, 5, editor), 11);
            Assert.Equal("·", EditorHelper.FindStyleRunBetween(editor, 11, 4, 0).Text);
            Assert.Equal("\t", EditorHelper.FindStyleRunBetween(editor, 11, 3, editor.TextLength).Text);
        }
    }

    [Fact]
    public void EditorsScrollTogetherOnlyWhenTheOptionIsOn()
    {
        using (DualEditorForm form = OpenConverter(NewContext()))
        {
            Scintilla source = Field<Scintilla>(form, "sourceEditor"), result = Field<Scintilla>(form, "resultEditor");
            source.Text = result.Text = string.Concat(Enumerable.Repeat("学习汉字\n", 100));
            Field<CheckBox>(form, "syncScrollCheckBox").Checked = false;
            source.Lines.FirstVisibleIndex = 50;
            Call(form, "SourceEditor_KeyUp", source, new KeyEventArgs(Keys.Down));
            Assert.Equal(0, result.Lines.FirstVisibleIndex);
            Field<CheckBox>(form, "syncScrollCheckBox").Checked = true;
            Call(form, "SourceEditor_KeyUp", source, new KeyEventArgs(Keys.Down));
            Assert.Equal(50, result.Lines.FirstVisibleIndex);
        }
    }

    [Fact]
    public void FindRetriesAfterAPartialMatchPastSupplementaryCharacters()
    {
        NewContext().Load();
        using (var editor = new Scintilla { Text = "\U000E0100头头发" })
        {
            MethodInfo findNext = typeof(DualEditorForm).GetMethod("FindNext", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.True((bool)findNext.Invoke(null, new object[] { CharCodes.ToCodePoints("头发"), editor, true }));
            Assert.Equal("头发", editor.Selection.Text);
        }
    }

    [Fact]
    public void KeepsProtectedTextAppliesCustomMapsFindsVariantsAndKeepsMarksInFiles()
    {
        BlockContext context = NewContext();
        using (DualEditorForm form = OpenConverter(context))
        {
            Scintilla result = Field<Scintilla>(form, "resultEditor");
            EditorSettings settings = context.GetEditorSettings();
            settings.Protect(true);
            settings.ProtectStart('"');
            settings.ProtectEnd('"');
            form.SetLeftText("干部\"干部\"干燥", ByteMode.Simplified);
            Assert.Equal("幹部\"干部\"乾燥", result.Text);
            Assert.Equal(14, result.Styles.GetStyleAt(7));

            Field<ComboBox>(form, "findComboBox").Text = "干燥";
            Field<Button>(form, "findButton").PerformClick();
            Assert.Equal("乾燥", result.Selection.Text);
            Field<ComboBox>(form, "replaceComboBox").Text = "幹燥";
            Field<Button>(form, "replaceButton").PerformClick();
            Assert.Equal("幹部\"干部\"幹燥", result.Text);

            var file = new MemoryStream();
            Assert.Equal("11 0 14 14 14 14 0 0", Marks(result));
            foreach (int style in new[] { 13, 12, 11 })
            {
                Call(form, "WriteIndicatorRanges", new DataReader(file, Encoding.Unicode), style);
            }
            string text = result.Text;
            result.Text = string.Empty;
            result.Text = text;
            file.Position = 0;
            for (int i = 0; i < 3; i++)
            {
                Call(form, "ReadIndicatorRanges", new DataReader(file, Encoding.Unicode));
            }
            Assert.Equal("11 0 0 0 0 0 0 0", Marks(result));

            ContextMenuStrip mapsMenu = Field<ContextMenuStrip>(form, "customMapsMenu");
            var openLeftMap = new ToolStripItemClickedEventArgs(mapsMenu.Items[0]);
            Call(form, "MenuItem_Clicked", mapsMenu, openLeftMap);
            Field<SymbolEditorForm>(form, "leftMapEditor").Close();
            Call(form, "MenuItem_Clicked", mapsMenu, openLeftMap);
            Assert.True(Field<SymbolEditorForm>(form, "leftMapEditor").Visible);
            Field<SymbolEditorForm>(form, "leftMapEditor").Close();
        }
    }
}
