/// <summary>
/// 配置文档树中的一个节点：名称列的文字、图像键与说明框中的说明。
/// </summary>
internal interface IDocumentNode
{
    /// <summary>
    /// 节点的说明（选中时显示在说明框中）。
    /// </summary>
    string Description();

    /// <summary>
    /// 节点在窗体图像列表中的图像键。
    /// </summary>
    string ImageKey();

    /// <summary>
    /// 名称列显示的文字。
    /// </summary>
    string DisplayLabel();
}
