using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ToolWindowTests
{
    [Fact]
    public void ToolbarComboTakesTheFormFont()
    {
        using (LookupForm main = Program.CreateMainWindow(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())))
        {
            main.Show();
            ToolStripItem item = ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().First(i => i.Text.StartsWith("按读音查字"));
            item.PerformClick();
            Application.DoEvents();
            CharacterSearchForm form = main.OwnedForms.OfType<CharacterSearchForm>().Single();
            ToolStrip strip = (ToolStrip)form.Controls.Find("toolStrip1", true)[0];
            Assert.Equal(form.Font, strip.Items.OfType<ToolStripComboBox>().Single().ComboBox.Font);
            main.Close();
        }
    }
}
