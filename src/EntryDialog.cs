/*
 * A modal dialog that collects two characters, the one to check and its standard form, and returns
 * them as a CharacterMap.SymbolGroup. Both text boxes share ChangeCharacterText, which limits each
 * box to one code point: two UTF-16 units when the text starts with a high surrogate, otherwise
 * one. FormLoad enlarges both boxes to a 32-point font. OnOkClick calls BuildResult and closes
 * with OK only when both inputs are present and decode to nonzero codes. The Cancel button, which
 * is also the form's CancelButton, closes with Cancel.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class EntryDialog : Form
{
  private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button buttonOK;
      private System.Windows.Forms.Button buttonCancel;
      private System.Windows.Forms.Label labelOriginalCode;
      private System.Windows.Forms.Label labelCurrentCode;
      private System.Windows.Forms.TextBox textBoxCharacter;
      private System.Windows.Forms.Label labelStandardCode;
      private System.Windows.Forms.TextBox textBoxDictionary;

  /// <summary>
  /// 自定义的用来手工输入汉字码点的窗口类的默认构造器
  /// </summary>
  public EntryDialog()
  {
    this.InitializeComponent();

    // Both boxes share one handler, which uses the sender to tell which box changed.
    textBoxCharacter.TextChanged += ChangeCharacterText;
      textBoxDictionary.TextChanged += ChangeCharacterText;
  }

  /// <summary>
  /// 该方法的实现来自基类，用来释放成员组件对象占用的资源
  /// </summary>
  /// <param name="disposing">是否释放托管资源</param>
  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
      components.Dispose();
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    this.buttonOK = new System.Windows.Forms.Button();
    this.buttonCancel = new System.Windows.Forms.Button();
    this.labelOriginalCode = new System.Windows.Forms.Label();
    this.labelCurrentCode = new System.Windows.Forms.Label();
    this.textBoxCharacter = new System.Windows.Forms.TextBox();
    this.labelStandardCode = new System.Windows.Forms.Label();
    this.textBoxDictionary = new System.Windows.Forms.TextBox();
    this.SuspendLayout();
    // 
    // buttonOK
    // 
    this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    this.buttonOK.Location = new System.Drawing.Point(185, 182);
    this.buttonOK.Name = "buttonOK";
    this.buttonOK.Size = new System.Drawing.Size(75, 23);
    this.buttonOK.TabIndex = 5;
    this.buttonOK.Text = "确定";
    this.buttonOK.UseVisualStyleBackColor = true;
    this.buttonOK.Click += new System.EventHandler(this.OnOkClick);
    // 
    // buttonCancel
    // 
    this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
    this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
    this.buttonCancel.Location = new System.Drawing.Point(266, 182);
    this.buttonCancel.Name = "buttonCancel";
    this.buttonCancel.Size = new System.Drawing.Size(75, 23);
    this.buttonCancel.TabIndex = 6;
    this.buttonCancel.Text = "取消";
    this.buttonCancel.UseVisualStyleBackColor = true;
    this.buttonCancel.Click += new System.EventHandler(this.OnCancelClick);
    // 
    // labelOriginalCode
    // 
    this.labelOriginalCode.AutoSize = true;
    this.labelOriginalCode.Location = new System.Drawing.Point(12, 33);
    this.labelOriginalCode.Name = "labelOriginalCode";
    this.labelOriginalCode.Size = new System.Drawing.Size(161, 12);
    this.labelOriginalCode.TabIndex = 0;
    this.labelOriginalCode.Text = "请输入字符及其对应的标准字：";
    // 
    // labelCurrentCode
    // 
    this.labelCurrentCode.AutoSize = true;
    this.labelCurrentCode.Location = new System.Drawing.Point(12, 66);
    this.labelCurrentCode.Name = "labelCurrentCode";
    this.labelCurrentCode.Size = new System.Drawing.Size(53, 12);
    this.labelCurrentCode.TabIndex = 1;
    this.labelCurrentCode.Text = "当前字：";
    // 
    // textBoxCharacter
    // 
    this.textBoxCharacter.Location = new System.Drawing.Point(73, 63);
    this.textBoxCharacter.Name = "textBoxCharacter";
    this.textBoxCharacter.Size = new System.Drawing.Size(74, 21);
    this.textBoxCharacter.TabIndex = 2;
    // 
    // labelStandardCode
    // 
    this.labelStandardCode.AutoSize = true;
    this.labelStandardCode.Location = new System.Drawing.Point(153, 66);
    this.labelStandardCode.Name = "labelStandardCode";
    this.labelStandardCode.Size = new System.Drawing.Size(65, 12);
    this.labelStandardCode.TabIndex = 3;
    this.labelStandardCode.Text = "标准字符：";
    // 
    // textBoxDictionary
    // 
    this.textBoxDictionary.Location = new System.Drawing.Point(224, 63);
    this.textBoxDictionary.Name = "textBoxDictionary";
    this.textBoxDictionary.Size = new System.Drawing.Size(76, 21);
    this.textBoxDictionary.TabIndex = 4;
    // 
    // EntryDialog
    // 
    this.AcceptButton = this.buttonOK;
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.CancelButton = this.buttonCancel;
    this.ClientSize = new System.Drawing.Size(353, 217);
    this.Controls.Add(this.textBoxDictionary);
    this.Controls.Add(this.textBoxCharacter);
    this.Controls.Add(this.labelStandardCode);
    this.Controls.Add(this.labelCurrentCode);
    this.Controls.Add(this.labelOriginalCode);
    this.Controls.Add(this.buttonCancel);
    this.Controls.Add(this.buttonOK);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "EntryDialog";
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
    this.Text = "输入字符";
    this.Load += new System.EventHandler(this.FormLoad);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  /// <summary>
  /// 字体输入框的长度仅容纳一个汉字字符
  /// 这个函数用来控制文本框字符，并当输入增补字符时，小心不要超长
  /// </summary>
  /// <param name="sender">文本字符长度变化的事件源</param>
  /// <param name="e">参数未用</param>
  private void ChangeCharacterText(object sender, EventArgs e)
  {
    TextBox tb = sender as TextBox;
    string str = tb.Text;
    // An empty box allows two units so a surrogate pair can be typed whole. The limit stays at two
    // while the first unit is a high surrogate and drops to one otherwise. For example, "字" leaves
    // a limit of 1, while an Ext-B character enters as two units and keeps the limit at 2.
    if (str.Length == 0 || (str.Length > 0 && Char.IsHighSurrogate(str[0])))
      tb.MaxLength = 2;
    else
      tb.MaxLength = 1;
  }

  /// <summary>
  /// 用于读取对话框中输入的码点描述
  /// 需要两个字符串，第一个为字符串，并转换为码点
  /// 第二个字符串是正规码点，同样转换为码点
  /// </summary>
  /// <returns>构造的检验对象，如果任一输入为空则返回null</returns>
  public CharacterMap.SymbolGroup BuildResult()
  {
    // Either box being empty yields null, which OnOkClick reports as missing input.
    if (textBoxCharacter.Text.Length == 0 || textBoxDictionary.Text.Length == 0)
      return null;

    // The first box decodes to the group's own code, and the second box decodes to a SymbolEntry
    // that is appended to TagItems. OnOkClick later reads both values back through Tag and
    // TagItems[0].Tag.
    CharacterMap.SymbolGroup tryHan = new CharacterMap.SymbolGroup(CharCodes.StandardPointDecode(textBoxCharacter.Text));
    List<CharacterMap.SymbolEntry> characters = tryHan.TagItems;
    CharacterMap.SymbolEntry character = new CharacterMap.SymbolEntry();
    character.Tag = CharCodes.StandardPointDecode(textBoxDictionary.Text);

    characters.Add(character);
    return tryHan;
  }

  /// <summary>
  /// 窗口加载方法，用来构造码点文本框内的文字字体
  /// </summary>
  /// <param name="sender">事件源</param>
  /// <param name="e">参数未用</param>
  private void FormLoad(object sender, EventArgs e)
  {
    // Both boxes receive one shared Font instance, so it is disposed once, through
    // textBoxDictionary, when the form is disposed.
    textBoxCharacter.Font = textBoxDictionary.Font = new Font(textBoxCharacter.Font.FontFamily, 32);
    Disposed += delegate { textBoxDictionary.Font.Dispose(); };
    textBoxCharacter.Focus();
  }

  /// <summary>
  /// 手工输入码点的确认按钮回调函数，检验当前输入是否合法
  /// 如果不合法则提交一个消息框提示用户修改；如果合法则关闭窗口
  /// </summary>
  /// <param name="sender">事件源</param>
  /// <param name="e">参数未用</param>
  protected void OnOkClick(object sender, EventArgs e)
  {
    CharacterMap.SymbolGroup tryHan = BuildResult();
    // In both warning branches the dialog stays open so the user can correct the input; a decoded
    // code of zero counts as invalid.
    if (tryHan == null)
    {
      MessageBoxHelper.Warning("请输入字符及其对应的标准字。");
    }
    else if (tryHan.Tag == 0 || tryHan.TagItems[0].Tag == 0)
    {
      MessageBoxHelper.Warning("输入的字符无效。");
    }
    else
    {
      // DialogResult is set before Close so the caller of ShowDialog sees OK.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
  }

  /// <summary>
  /// 手工输入码点的取消按钮回调函数
  /// </summary>
  /// <param name="sender">事件源</param>
  /// <param name="e">参数未用</param>
  protected void OnCancelClick(object sender, EventArgs e)
  {
    this.DialogResult = DialogResult.Cancel;
    this.Close();
  }
}
