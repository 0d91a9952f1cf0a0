#region Imports

using System.IO;
using System.Text;
using System.Windows.Forms;
using ScintillaNET;

#endregion Imports

/// <summary>
/// 编辑器的常用命令：清空、全选、复制、粘贴、滚到开头、读写文件、行号栏。
/// </summary>
internal static class EditorCommands
{
    public static void ClearText(Scintilla editor) => editor.Text = string.Empty;

    public static void SelectAll(Scintilla editor) => editor.GetRange().Select();

    /// <summary>
    /// 把选中的文字复制到剪贴板。
    /// </summary>
    public static void Copy(Scintilla editor)
    {
        if (editor.Selection.Length > 0)
        {
            Clipboard.SetText(editor.Selection.Text);
        }
    }

    /// <summary>
    /// 用剪贴板中的文字替换选区。
    /// </summary>
    public static void Paste(Scintilla editor)
    {
        if (Clipboard.ContainsText())
        {
            editor.Selection.Text = Clipboard.GetText();
        }
    }

    /// <summary>
    /// 插入符回到开头，显示第一行。
    /// </summary>
    public static void ScrollToStart(Scintilla editor)
    {
        editor.GetRange(0, 0).Select();
        editor.Lines.FirstVisibleIndex = 0;
    }

    /// <summary>
    /// 读入文字之后：从头显示。
    /// </summary>
    public static void OnTextLoaded(Scintilla editor) => ScrollToStart(editor);

    /// <summary>
    /// 读入文本文件；encoding 为 null 时按字节顺序标记识别，没有标记时是合法的 UTF-8 就按 UTF-8，否则按系统默认编码。
    /// </summary>
    public static void LoadFile(Scintilla editor, string path, Encoding encoding)
    {
        byte[] bytes = File.ReadAllBytes(path);
        if (encoding == null)
        {
            try
            {
                encoding = new UTF8Encoding(false, true);
                encoding.GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
                encoding = Encoding.Default;
            }
        }
        using (StreamReader reader = new StreamReader(new MemoryStream(bytes), encoding, detectEncodingFromByteOrderMarks: true))
        {
            editor.Text = reader.ReadToEnd();
        }
        OnTextLoaded(editor);
    }

    /// <summary>
    /// 把全文写入文件。
    /// </summary>
    public static void SaveFile(Scintilla editor, string path, Encoding encoding) => File.WriteAllText(path, editor.Text, encoding);

    /// <summary>
    /// 是否已在最后一行之后。
    /// </summary>
    public static bool IsEnd(Line line) => line.StartPosition < 0;

    /// <summary>
    /// 行号栏的宽度，0 为隐藏。
    /// </summary>
    public static void SetNumberMarginWidth(Scintilla editor, int width) => editor.Margins[0].Width = width;
}
