using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TestHelpers;

public class SettingsPageTests
{
    [Fact]
    public void PathTypedInThePageIsKeptInTheSettings()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        var context = new BlockContext(folder);
        context.Load();
        using (var form = new FormBase())
        {
            form.SetHost(context);
            var page = new SettingsForm();
            form.Controls.Add(page);
            form.Show();
            Application.DoEvents();
            TextBox box = page.Controls.OfType<TextBox>().Single(t => t.Name == "windowsMincho10_1File");
            box.Text = "/fonts/mincho.ttf";
        }
        context.Save();
        var restarted = new BlockContext(folder);
        restarted.Load();
        Assert.Equal("/fonts/mincho.ttf", restarted.GetUserSettings().GetSetting(Files.WIN_MINCHO_10_1_BOX));
        Assert.Equal(string.Empty, restarted.GetUserSettings().GetSetting(Files.WIN_MINCHO_10_2_BOX));
    }

    [Fact]
    public void ReplacementTextAndItsCheckBoxAreKeptInTheSettings()
    {
        FormBase Open(BlockContext host)
        {
            var form = new FormBase();
            form.SetHost(host);
            form.Controls.Add(new SettingsForm());
            form.Show();
            Application.DoEvents();
            return form;
        }
        string folder = NewFolder();
        var context = new BlockContext(folder);
        context.Load();
        using (FormBase form = Open(context))
        {
            Find<TextBox>(form, "windowsMincho10_6File").Text = "甲=乙\r\n丙=丁";
            Find<CheckBox>(form, "useControlCharacterReplacement").Checked = true;
        }
        context.Save();
        var restarted = new BlockContext(folder);
        restarted.Load();
        using (FormBase form = Open(restarted))
        {
            Assert.Equal("甲=乙\r\n丙=丁", Find<TextBox>(form, "windowsMincho10_6File").Text);
            Assert.True(Find<CheckBox>(form, "useControlCharacterReplacement").Checked);
        }
    }
}
