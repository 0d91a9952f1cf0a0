/*
 * Collects multi-line text in a resizable form. OK and Cancel each set DialogResult and close the
 * form, and a caller reads the typed text line by line through GetLines.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class TextInputDialog : Form {
  private IContainer components;
  private Button okButton;
  private Button cancelButton;
  private Label label1;
  private RichTextBox rtbWords;

  public TextInputDialog() {
    InitializeComponent();
  }

  protected override void Dispose(bool disposing) {
    if (disposing && components != null) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent() {
    okButton = new Button();
    cancelButton = new Button();
    label1 = new Label();
    rtbWords = new RichTextBox();
    SuspendLayout();
    //
    // okButton
    //
    okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    okButton.Location = new Point(136, 294);
    okButton.Name = StringTable.Get(1483905929);
    okButton.Size = new Size(75, 23);
    okButton.TabIndex = 2;
    okButton.Text = StringTable.Get(1483905945);
    okButton.UseVisualStyleBackColor = true;
    okButton.Click += new EventHandler(this.OnOkClicked);
    //
    // cancelButton
    //
    cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
    cancelButton.DialogResult = DialogResult.Cancel;
    cancelButton.Location = new Point(217, 294);
    cancelButton.Name = StringTable.Get(1483905908);
    cancelButton.Size = new Size(75, 23);
    cancelButton.TabIndex = 3;
    cancelButton.Text = StringTable.Get(1483905856);
    cancelButton.UseVisualStyleBackColor = true;
    cancelButton.Click += new EventHandler(this.OnCancelClicked);
    //
    // label1
    //
    label1.AutoSize = true;
    label1.Location = new Point(12, 9);
    label1.Name = StringTable.Get(1483904604);
    label1.Size = new Size(233, 12);
    label1.TabIndex = 0;
    label1.Text = StringTable.Get(1483893578);
    //
    // rtbWords
    //
    rtbWords.AcceptsTab = true;
    rtbWords.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    rtbWords.Location = new Point(14, 24);
    rtbWords.Name = StringTable.Get(1483919062);
    rtbWords.Size = new Size(278, 264);
    rtbWords.TabIndex = 1;
    rtbWords.Text = "";
    //
    // TextInputDialog
    //
    AcceptButton = okButton;
    AutoScaleDimensions = new SizeF(6F, 12F);
    AutoScaleMode = AutoScaleMode.Font;
    CancelButton = cancelButton;
    ClientSize = new Size(304, 329);
    Controls.Add(rtbWords);
    Controls.Add(label1);
    Controls.Add(cancelButton);
    Controls.Add(okButton);
    MaximizeBox = false;
    MinimizeBox = false;
    Name = StringTable.Get(1483893567);
    ShowIcon = false;
    ShowInTaskbar = false;
    SizeGripStyle = SizeGripStyle.Show;
    StartPosition = FormStartPosition.CenterScreen;
    Text = StringTable.Get(1483893513);
    Load += new EventHandler(this.TextInputDialog_Load);
    ResumeLayout(false);
    PerformLayout();
  }

  /// <summary>
  /// Reads the rich text box's Lines, so each text line becomes one array entry.
  /// </summary>
  public string[] GetLines() {
    return rtbWords.Lines;
  }

  void TextInputDialog_Load(object sender, EventArgs e) {
    // Pins the minimum to the size at load, so the grip can enlarge the dialog but never shrink it
    // below its laid-out size.
    MinimumSize = Size;
    rtbWords.Font = new Font(rtbWords.Font.FontFamily, 16.0f);
  }

  protected void OnOkClicked(object sender, EventArgs e) {
    DialogResult = DialogResult.OK;
    Close();
  }

  protected void OnCancelClicked(object sender, EventArgs e) {
    DialogResult = DialogResult.Cancel;
    Close();
  }
}
