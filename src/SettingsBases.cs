/// <summary>
/// 字体设置的基类。
/// </summary>
public abstract class DefaultPropertyNotifer : SettingsBase
{
}

/// <summary>
/// 编辑器设置的基类。
/// </summary>
public abstract class CDataObject : SettingsBase
{
}

/// <summary>
/// 视图设置的基类。
/// </summary>
public abstract class ViewSettingsBase : SettingsBase
{
}

/// <summary>
/// 字体弹出显示的位置模式。
/// </summary>
public enum PositionMode
{
    /// <summary>自动。</summary>
    Auto = 0,

    /// <summary>在上方。</summary>
    Above = 1,

    /// <summary>在下方。</summary>
    Below = 2
}
