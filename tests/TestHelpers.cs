using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// 几个测试共用的做法：打开主窗口与它的工具、找控件、读私有字段、调私有方法、新的临时文件夹。
/// </summary>
internal static class TestHelpers
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    public static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

    public static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

    public static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Private).Invoke(owner, args);

    public static string Codes(CharacterListView list) => string.Concat(list.GetItems().Select(entry => char.ConvertFromUtf32(((DataItem)entry.GetRowObject()).GetCodePoint())));

    // 每隔一会儿关掉弹出的消息框，每关一个调一次 closed；用完 Stop 或 Dispose。
    public static Timer CloseMessageBoxes(System.Action closed)
    {
        Timer closer = new Timer { Interval = 100 };
        closer.Tick += (sender, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(open => open.GetType().Name.Contains("MessageBox")).ToArray())
            {
                closed();
                box.Close();
            }
        };
        closer.Start();
        return closer;
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static LookupForm ShowMain()
    {
        LookupForm main = Program.CreateMainWindow(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        main.Show();
        return main;
    }

    // 从主窗口的工具菜单打开，像用户一样；没有打开时为 null。
    public static T OpenTool<T>(LookupForm main, string text) where T : Form
    {
        ToolStripMenuItem tools = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
        tools.DropDownItems.Cast<ToolStripItem>().First(item => item.Text == text).PerformClick();
        Application.DoEvents();
        return main.OwnedForms.OfType<T>().SingleOrDefault();
    }
}
