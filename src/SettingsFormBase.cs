#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 设置页的基类。
/// </summary>
public abstract class SettingsFormBase : UserControl
{
}
