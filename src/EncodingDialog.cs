#region Imports

using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 选择打开文本文件所用的编码。
/// </summary>
internal sealed class EncodingDialog : Form
{
    private readonly ComboBox encodingComboBox = new ComboBox();

    private readonly EncodingInfo[] encodings = Encoding.GetEncodings().OrderBy(info => info.DisplayName).ToArray();

    public EncodingDialog()
    {
        Label label = new Label { Text = "文件的编码：", Location = new Point(12, 15), AutoSize = true };
        encodingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        encodingComboBox.Location = new Point(12, 36);
        encodingComboBox.Size = new Size(300, 20);
        encodingComboBox.Items.AddRange(encodings.Select(info => (object)(info.DisplayName + " (" + info.Name + ")")).ToArray());
        encodingComboBox.SelectedIndex = Math.Max(0, Array.FindIndex(encodings, info => info.CodePage == Encoding.UTF8.CodePage));
        Button okButton = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(156, 70) };
        Button cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(237, 70) };
        Controls.AddRange(new Control[] { label, encodingComboBox, okButton, cancelButton });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(324, 105);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "选择编码";
    }

    /// <summary>
    /// 选中的编码。
    /// </summary>
    public Encoding GetEncoding() => encodings[encodingComboBox.SelectedIndex].GetEncoding();
}
