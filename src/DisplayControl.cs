#region Imports

using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 显示页面的浏览器：Text 是它显示的 HTML。
/// </summary>
internal class DisplayControl : WebBrowser
{
    private string text = string.Empty;

    public override string Text
    {
        get => text;
        set
        {
            text = value ?? string.Empty;
            DocumentText = text;
        }
    }
}
