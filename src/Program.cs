#region Imports

using System;
using System.IO;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 程序入口。
/// </summary>
internal static class Program
{
    /// <summary>
    /// 设置文件夹：用户应用数据下的 HanBox。
    /// </summary>
    internal static string GetSettingsDirectory() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "HanBox");

    /// <summary>
    /// 创建程序上下文（读入设置）与主窗口。
    /// </summary>
    internal static LookupForm CreateMainWindow(string settingsDirectory)
    {
        BlockContext context = new BlockContext(settingsDirectory);
        context.Load();
        LookupForm form = new LookupForm(context);
        form.FormClosed += (sender, e) => context.Save();
        return form;
    }

    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(CreateMainWindow(GetSettingsDirectory()));
    }
}
