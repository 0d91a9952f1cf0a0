using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;

public class GlyphExportTests
{
    // 从主窗口的工具菜单打开，像用户一样
    private static GlyphExportForm Open(LookupForm main)
    {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        main.Show();
        var tools = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
        tools.DropDownItems.Cast<ToolStripItem>().First(i => i.Text.StartsWith("导出字形图片")).PerformClick();
        Application.DoEvents();
        return Application.OpenForms.OfType<GlyphExportForm>().Last();
    }

    private static void Export(GlyphExportForm form, string folder)
    {
        Find<TextBox>(form, "czh").Text = folder;
        Find<ComboBox>(form, "czc").SelectedIndex = 2;
        Find<Button>(form, "czv").PerformClick();
        var watch = Stopwatch.StartNew();
        while (!Find<GroupBox>(form, "czo").Enabled && watch.ElapsedMilliseconds < 20000)
            Application.DoEvents();
        Assert.True(Find<GroupBox>(form, "czo").Enabled);
    }

    [Fact]
    public void ExportWritesOnePngPerCharacterAndKeepsTheOptions()
    {
        string settings = NewFolder(), output = NewFolder();
        using (LookupForm main = Program.CreateMainWindow(settings))
        {
            GlyphExportForm form = Open(main);
            Find<TextBox>(form, "dab").Text = "汉字a";
            ComboBox fonts = Find<ComboBox>(form, "cza");
            fonts.SelectedIndex = Math.Max(0, fonts.FindStringExact("Noto Sans CJK SC"));
            Find<NumericUpDown>(form, "czl").Value = 48;
            Find<NumericUpDown>(form, "czn").Value = 40;
            Export(form, output);
            main.Close();
        }
        Assert.Equal(new[] { "0061.png", "5b57.png", "6c49.png" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(n => n));
        foreach (string file in Directory.GetFiles(output))
            using (var image = new Bitmap(file))
            {
                Assert.Equal(new Size(48, 40), image.Size);
                Color back = image.GetPixel(0, 0);
                Assert.Contains(Enumerable.Range(0, 48 * 40), i => image.GetPixel(i % 48, i / 48) != back);
            }
        var context = new BlockContext(settings);
        context.Load();
        Assert.Equal(output, context.GetExportSettings().GetFolder());
        Assert.Equal(new Size(48, 40), context.GetExportSettings().GetImageSize());
        Assert.Equal("png", context.GetExportSettings().GetExtension());
    }

    [Fact]
    public void ExportOptionRules()
    {
        string output = NewFolder();
        using (LookupForm main = Program.CreateMainWindow(NewFolder()))
        {
            GlyphExportForm form = Open(main);
            ComboBox format = Find<ComboBox>(form, "czc");
            CheckBox transparent = Find<CheckBox>(form, "czf");

            // 只有 PNG 能透明；透明时不选背景色
            format.SelectedIndex = 1;
            Assert.False(transparent.Enabled);
            format.SelectedIndex = 2;
            transparent.Checked = true;
            Assert.False(Find<Button>(form, "czd").Enabled);

            // 没有选中的字体：走“原生”的画法，背景按颜色键透明
            Find<TextBox>(form, "dab").Text = "永";
            Find<ComboBox>(form, "cza").SelectedIndex = -1;
            Export(form, output);
            using (var image = new Bitmap(Path.Combine(output, "6c38.png")))
            {
                Assert.Equal(0, image.GetPixel(0, 0).A);
                Assert.Contains(Enumerable.Range(0, 64 * 64), i => image.GetPixel(i % 64, i / 64).A == 255);
            }

            // 区域含末一个编码，十进制文件名；末编码小于起点时不导出
            Find<RadioButton>(form, "czp").Checked = true;
            Find<CheckBox>(form, "czq").Checked = false;
            Find<NumericUpDown>(form, "czt").Value = 0x4E00;
            Find<NumericUpDown>(form, "czs").Value = 0x4E02;
            Export(form, output);
            Assert.True(new[] { "19968.png", "19969.png", "19970.png" }.All(n => File.Exists(Path.Combine(output, n))));
            Find<NumericUpDown>(form, "czs").Value = 0x4DFF;
            Export(form, output);
            Assert.Equal(4, Directory.GetFiles(output).Length);
            main.Close();
        }
    }

    [Fact]
    public void RangeThroughTheSurrogatesPreviewsAndExports()
    {
        string output = NewFolder();
        using (LookupForm main = Program.CreateMainWindow(NewFolder()))
        {
            GlyphExportForm form = Open(main);
            Find<RadioButton>(form, "czp").Checked = true;
            Find<NumericUpDown>(form, "czs").Value = 0xD800;
            Find<NumericUpDown>(form, "czt").Value = 0xD7FF;
            Find<NumericUpDown>(form, "czy").Value = 2;
            Assert.NotNull(Find<PictureBox>(form, "daf").Image);
            Export(form, output);
            Assert.Equal(2, Directory.GetFiles(output).Length);
            main.Close();
        }
    }

    [Fact]
    public void FailedSaveStopsTheExportOnce()
    {
        string output = NewFolder();
        Directory.CreateDirectory(Path.Combine(output, "0061.png"));
        using (LookupForm main = Program.CreateMainWindow(NewFolder()))
        {
            GlyphExportForm form = Open(main);
            int boxes = 0;
            var closer = CloseMessageBoxes(() => boxes++);
            Find<TextBox>(form, "dab").Text = "a永";
            Find<ComboBox>(form, "cza").SelectedIndex = -1;
            Export(form, output);
            closer.Stop();
            Assert.Equal(1, boxes);
            Assert.Equal(1, Find<ProgressBar>(form, "czz").Value);
            main.Close();
        }
    }
}
