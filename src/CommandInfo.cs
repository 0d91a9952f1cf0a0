/// <summary>
/// 节点的一条命令：命令名（也是 Resources 中按钮图像的名字）与按钮文字。
/// </summary>
internal sealed class CommandInfo
{
    private readonly string name;
    private readonly string text;

    /// <summary>
    /// 建立一条命令。
    /// </summary>
    /// <param name="name">命令名。</param>
    /// <param name="text">按钮文字。</param>
    public CommandInfo(string name, string text)
    {
        this.name = name;
        this.text = text;
    }

    /// <summary>
    /// 命令名。
    /// </summary>
    public string GetName() => name;

    /// <summary>
    /// 按钮文字。
    /// </summary>
    public string GetText() => text;
}
