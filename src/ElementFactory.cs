#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 在浏览器的文档中加入元素、文字与样式表。
/// </summary>
internal static class ElementFactory
{
    /// <summary>
    /// 给文档加上一个样式表。
    /// </summary>
    /// <param name="document">文档。</param>
    /// <param name="path">样式表文件的路径。</param>
    public static void AddStyleSheet(HtmlDocument document, string path)
    {
        HtmlElement link = document.CreateElement("link");
        link.SetAttribute("rel", "stylesheet");
        link.SetAttribute("type", "text/css");
        link.SetAttribute("href", path);
        HtmlElementCollection heads = document.GetElementsByTagName("head");
        (heads.Count > 0 ? heads[0] : document.Body).AppendChild(link);
    }

    /// <summary>
    /// 在 parent 末尾加入一个元素。
    /// </summary>
    public static HtmlElement AddElement(HtmlElement parent, string tag) => AddElement(parent, tag, null, null);

    /// <summary>
    /// 在 parent 末尾加入一个指定样式类的元素。
    /// </summary>
    public static HtmlElement AddElement(HtmlElement parent, string tag, string className) => AddElement(parent, tag, className, null);

    /// <summary>
    /// 在 parent 末尾加入一个指定样式类与文字的元素。
    /// </summary>
    public static HtmlElement AddElement(HtmlElement parent, string tag, string className, string text)
    {
        HtmlElement element = parent.Document.CreateElement(tag);
        if (!string.IsNullOrEmpty(className))
            element.SetAttribute("className", className);
        if (text != null)
            element.InnerText = text;
        parent.AppendChild(element);
        return element;
    }

    /// <summary>
    /// 在 parent 末尾加入一个带文字的元素。
    /// </summary>
    public static HtmlElement AddTextElement(HtmlElement parent, string tag, string text) => AddElement(parent, tag, null, text);

    /// <summary>
    /// 在 parent 末尾加入一段文字。
    /// </summary>
    public static void AddText(HtmlElement parent, string text) => AddElement(parent, "span", null, text);
}
