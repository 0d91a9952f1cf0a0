using System.IO;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainWindowOpensAndTakesLookupText()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        using (LookupForm form = Program.CreateMainWindow(folder))
        {
            form.Show();
            Application.DoEvents();
            Assert.True(form.Visible);
            form.ShowCharacter(0x6C49, false);
            Assert.Equal("汉", form.GetQueryText());
            form.Close();
        }
        Assert.NotEmpty(Directory.GetFiles(folder));
    }
}
