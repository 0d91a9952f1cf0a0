public sealed partial class MainForm
{
    private sealed partial class PageContext
    {
        /// <summary>
        /// 列表分组的标题：分组键是列是否显示。
        /// </summary>
        public string GetGroupTitle(object key) => key is bool visible && !visible ? "隐藏的列" : "显示的列";
    }
}
