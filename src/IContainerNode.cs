#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 提供命令的节点：选中时它的命令加在工具栏上，单击即在文档上执行。
/// </summary>
internal interface IContainerNode : IDocumentNode
{
    /// <summary>
    /// 执行一条命令。
    /// </summary>
    /// <param name="name">命令名（GetCommands 给出的名字）。</param>
    void RunCommand(string name);

    /// <summary>
    /// 节点提供的命令。
    /// </summary>
    IEnumerable<CommandInfo> GetCommands();
}
