using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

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
}
