#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 菜单项名称到命令编号的表，第一次用到时由转换窗口填好。
/// </summary>
internal static class CommandLookup
{
    public static Dictionary<string, int> Map;
}
