#region Imports

using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

#endregion Imports

/// <summary>
/// 程序上下文：启动时从设置文件夹读入设置，退出时写回；工具窗体通过它取得设置。
/// 上下文本身也是会话（GetSession）与设置库（GetSettingsStore）。
/// </summary>
public sealed class BlockContext
{
    private readonly string settingsDirectory;
    private readonly FontSettings fontSettings = new FontSettings();
    private readonly UserSettings userSettings = new UserSettings();
    private readonly EditorSettings editorSettings = new EditorSettings();
    private readonly ViewSettings viewSettings = new ViewSettings();
    private readonly ExportSettings exportSettings = new ExportSettings();
    private readonly (IXmlSerializable Settings, int FileId)[] settingsFiles;
    private bool ready;

    public BlockContext(string settingsDirectory)
    {
        this.settingsDirectory = settingsDirectory;
        settingsFiles = new (IXmlSerializable, int)[]
        {
            (fontSettings, 1483877013),
            (userSettings, 1483877024),
            (editorSettings, 1483877035),
            (viewSettings, 1483877002),
            (exportSettings, 1483877046),
        };
    }

    /// <summary>
    /// 设置文件夹。
    /// </summary>
    public string GetSettingsDirectory() => settingsDirectory;

    /// <summary>
    /// 读入设置：设置文件夹中各设置的 XML 文件，没有的文件保持默认值。
    /// </summary>
    public void Load()
    {
        Directory.CreateDirectory(settingsDirectory);
        foreach (var file in settingsFiles)
            Read(file.Settings, StringTable.Get(file.FileId));
        ready = true;
    }

    /// <summary>
    /// 写回设置。
    /// </summary>
    public void Save()
    {
        Directory.CreateDirectory(settingsDirectory);
        foreach (var file in settingsFiles)
            Write(file.Settings, StringTable.Get(file.FileId));
    }

    private void Read(IXmlSerializable settings, string fileName)
    {
        string path = Path.Combine(settingsDirectory, fileName);
        if (!File.Exists(path))
            return;
        using (XmlReader reader = XmlReader.Create(path))
            settings.ReadXml(reader);
    }

    private void Write(IXmlSerializable settings, string fileName)
    {
        using (XmlWriter writer = XmlWriter.Create(Path.Combine(settingsDirectory, fileName), new XmlWriterSettings { Indent = true }))
            settings.WriteXml(writer);
    }

    /// <summary>
    /// 会话：设置已读入后就绪。
    /// </summary>
    public BlockContext GetSession() => this;

    public bool IsReady() => ready;

    /// <summary>
    /// 用户的显示方式。
    /// </summary>
    public ProfileService GetProfile() => userSettings;

    /// <summary>
    /// 设置库。
    /// </summary>
    public BlockContext GetSettingsStore() => this;

    /// <summary>
    /// 用户设置。GetOptions 与 GetDisplayOptions 是它的别名。
    /// </summary>
    public UserSettings GetUserSettings() => userSettings;

    public UserSettings GetOptions() => GetUserSettings();

    public UserSettings GetDisplayOptions() => GetUserSettings();

    /// <summary>
    /// 条件改变时是否自动查询。
    /// </summary>
    public bool GetAutoSearch() => userSettings.IsInstantSearch();

    public FontSettings GetFontSettings() => fontSettings;

    internal ViewSettings GetViewSettings() => viewSettings;

    internal EditorSettings GetEditorSettings() => editorSettings;

    /// <summary>
    /// 字形导出的设置。
    /// </summary>
    public ExportSettings GetExportSettings() => exportSettings;
}
