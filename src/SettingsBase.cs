/// <summary>
/// 设置项的基类。
/// </summary>
public abstract class SettingsBase
{
}
