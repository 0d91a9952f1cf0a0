#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 设置页的基类：按键读写程序的用户设置（取自所在工具窗体的上下文）。
/// </summary>
public abstract class SettingsFormBase : UserControl
{
    private UserSettings GetSettings() => ((FormBase)FindForm()).GetHost().GetUserSettings();

    /// <summary>
    /// 取得一项设置。
    /// </summary>
    protected string Setting(string key) => GetSettings().GetSetting(key);

    /// <summary>
    /// 保存一项设置。
    /// </summary>
    protected void Setting(string key, string value) => GetSettings().SetSetting(key, value);
}

/// <summary>
/// 设置页中各文件路径、置换文字与文字置换开关的键。
/// </summary>
public static class Files
{
    public const string WIN_MINCHO_10_1_BOX = "WinMincho10_1";
    public const string WIN_MINCHO_10_2_BOX = "WinMincho10_2";
    public const string WIN_MINCHO_10_3_BOX = "WinMincho10_3";
    public const string WIN_MINCHO_10_4_BOX = "WinMincho10_4";
    public const string WIN_MINCHO_10_5_BOX = "WinMincho10_5";
    public const string WIN_MINCHO_10_6_BOX = "WinMincho10_6";
    public const string WIN_MINCHO_10_7_BOX = "WinMincho10_7";
    public const string USE_CONTROL_CHARACTER_REPLACEMENT = "UseControlCharacterReplacement";
}
