/*
 * Provides a settings panel that edits seven text values and one on/off flag, plus a small holder
 * that pairs a font's logical data with a descriptor and tracks its character sets. SettingsForm
 * builds its controls in the constructor, then loads each value through Setting(key) when the Load
 * event fires. Only after a box is filled is its change handler attached, so every later edit is
 * written back through Setting(key, value). FontCharSetSelection starts its charset list with the
 * font's own charset, and HasChineseCharSet scans that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HanBox.GdiSharp;

/// <summary>
/// Each setting is bound to one control: the one-argument Setting call reads a string, and the
/// two-argument call receives the key with the control's current text.
/// </summary>
public sealed class SettingsForm : SettingsFormBase
{
    private IContainer _components;
    /// <summary>
    /// Its setting is stored as the text of a bool, "True" or "False", and not as a flag.
    /// </summary>
    private CheckBox _useControlCharacterReplacement;
    private Label _windowsMincho10_1Label;
    private TextBox _windowsMincho10_1File;
    private Label _windowsMincho10_2Label;
    private TextBox _windowsMincho10_2File;
    private TextBox _windowsMincho10_3File;
    private Label _windowsMincho10_3Label;
    private TextBox _windowsMincho10_4File;
    private Label _windowsMincho10_4Label;
    private TextBox _windowsMincho10_5File;
    private Label _windowsMincho10_5Label;
    private Label _windowsMincho10_6Label;
    private TextBox _windowsMincho10_6File;
    private Label _windowsMincho10_7Label;
    private TextBox _windowsMincho10_7File;
    /// <summary>
    /// The number in a label's name does not always match the box in its row: 10_8Label sits in the
    /// 10_7File row, and 10_7Label sits in the checkbox row.
    /// </summary>
    private Label _windowsMincho10_8Label;
    /// <summary>
    /// Settings are not read here. The boxes stay empty until the Load handler runs.
    /// </summary>
    public SettingsForm()
    {
        _InitializeControl();
    }
    private void _OnLoad(object sender, EventArgs e)
    {
        // Setting Text raises TextChanged. Filling a box before attaching its handler keeps the
        // loaded value from being written straight back.
        _windowsMincho10_1File.Text = Setting(Files.WIN_MINCHO_10_1_BOX);
        _windowsMincho10_1File.TextChanged += _windowsMincho10_1File_TextChanged;
        _windowsMincho10_3File.Text = Setting(Files.WIN_MINCHO_10_3_BOX);
        _windowsMincho10_3File.TextChanged += _windowsMincho10_3File_TextChanged;
        _windowsMincho10_5File.Text = Setting(Files.WIN_MINCHO_10_5_BOX);
        _windowsMincho10_5File.TextChanged += _windowsMincho10_5File_TextChanged;
        _windowsMincho10_2File.Text = Setting(Files.WIN_MINCHO_10_2_BOX);
        _windowsMincho10_2File.TextChanged += _windowsMincho10_2File_TextChanged;
        _windowsMincho10_7File.Text = Setting(Files.WIN_MINCHO_10_7_BOX);
        _windowsMincho10_7File.TextChanged += _windowsMincho10_7File_TextChanged;
        _windowsMincho10_4File.Text = Setting(Files.WIN_MINCHO_10_4_BOX);
        _windowsMincho10_4File.TextChanged += _windowsMincho10_4File_TextChanged;
        _windowsMincho10_6File.Text = Setting(Files.WIN_MINCHO_10_6_BOX);
        _windowsMincho10_6File.TextChanged += _windowsMincho10_6File_TextChanged;
        // The comparison is ordinal and case-sensitive. A stored "True" checks the box, while
        // "true", "False", an empty string or null all leave it unchecked.
        _useControlCharacterReplacement.Checked = Setting(Files.USE_CONTROL_CHARACTER_REPLACEMENT) == bool.TrueString;
        _useControlCharacterReplacement.CheckedChanged += _useControlCharacterReplacement_CheckedChanged;
    }
    protected override void Dispose(bool disposing)
    {
        // Contained components are released only when disposing is true, which is the explicit
        // Dispose path and not finalization.
        if (disposing && _components != null) { _components.Dispose(); }
        base.Dispose(disposing);
    }
    private void _InitializeControl()
    {
        _useControlCharacterReplacement = new CheckBox();
        _windowsMincho10_1Label = new Label();
        _windowsMincho10_1File = new TextBox();
        _windowsMincho10_2Label = new Label();
        _windowsMincho10_2File = new TextBox();
        _windowsMincho10_3File = new TextBox();
        _windowsMincho10_3Label = new Label();
        _windowsMincho10_4File = new TextBox();
        _windowsMincho10_4Label = new Label();
        _windowsMincho10_5File = new TextBox();
        _windowsMincho10_5Label = new Label();
        _windowsMincho10_6Label = new Label();
        _windowsMincho10_6File = new TextBox();
        _windowsMincho10_7Label = new Label();
        _windowsMincho10_7File = new TextBox();
        _windowsMincho10_8Label = new Label();

        // Layout is suspended while the many properties are set, so the form is arranged once at
        // the end instead of after each change.
        SuspendLayout();

        //
        // useControlCharacterReplacement
        //
        _useControlCharacterReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _useControlCharacterReplacement.AutoSize = true;
        // With the Bottom|Left anchor, the checkbox keeps its distance from the bottom edge when
        // the panel grows taller, so it stays below the multiline box.
        _useControlCharacterReplacement.Location = new Point(94, 230);
        _useControlCharacterReplacement.Name = "useControlCharacterReplacement";
        _useControlCharacterReplacement.Size = new Size(96, 16);
        // Tab order runs down the rows: 1, 2, 5, 7, then 3/4, then 6, with the checkbox last at
        // 15.
        _useControlCharacterReplacement.TabIndex = 15;
        _useControlCharacterReplacement.Text = "文字置換";
        _useControlCharacterReplacement.UseVisualStyleBackColor = true;

        //
        // windowsMincho10_1Label
        //
        _windowsMincho10_1Label.AutoSize = true;
        _windowsMincho10_1Label.Location = new Point(15, 17);
        _windowsMincho10_1Label.Name = "windowsMincho10_1Label";
        _windowsMincho10_1Label.Size = new Size(65, 12);
        _windowsMincho10_1Label.TabIndex = 0;
        _windowsMincho10_1Label.Text = "tmp.win_1";

        //
        // windowsMincho10_1File
        //
        _windowsMincho10_1File.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        // Left|Right anchoring stretches this box with the panel's width. At the designed width of
        // 448, it spans 94 to 428, leaving a 20-unit margin on the right.
        _windowsMincho10_1File.Location = new Point(94, 14);
        _windowsMincho10_1File.Name = "windowsMincho10_1File";
        _windowsMincho10_1File.Size = new Size(334, 21);
        _windowsMincho10_1File.TabIndex = 1;

        //
        // windowsMincho10_2Label
        //
        _windowsMincho10_2Label.AutoSize = true;
        _windowsMincho10_2Label.Location = new Point(15, 44);
        _windowsMincho10_2Label.Name = "windowsMincho10_2Label";
        _windowsMincho10_2Label.Size = new Size(65, 12);
        _windowsMincho10_2Label.TabIndex = 2;
        _windowsMincho10_2Label.Text = "tmp.win_2";

        //
        // windowsMincho10_2File
        //
        _windowsMincho10_2File.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _windowsMincho10_2File.Location = new Point(94, 41);
        _windowsMincho10_2File.Name = "windowsMincho10_2File";
        _windowsMincho10_2File.Size = new Size(334, 21);
        _windowsMincho10_2File.TabIndex = 3;

        //
        // windowsMincho10_3File
        //
        _windowsMincho10_3File.Location = new Point(94, 122);
        // This box has no Anchor set, so it keeps the default Top|Left and its fixed width of 137.
        // It shares row y=122 with 10_4File at x=296.
        _windowsMincho10_3File.Name = "windowsMincho10_3File";
        _windowsMincho10_3File.Size = new Size(137, 21);
        _windowsMincho10_3File.TabIndex = 9;

        //
        // windowsMincho10_3Label
        //
        _windowsMincho10_3Label.AutoSize = true;
        _windowsMincho10_3Label.Location = new Point(15, 125);
        _windowsMincho10_3Label.Name = "windowsMincho10_3Label";
        _windowsMincho10_3Label.Size = new Size(41, 12);
        _windowsMincho10_3Label.TabIndex = 8;
        // The &N mnemonic makes Alt+N focus this label. A label cannot take focus, so focus moves
        // on to the next tab stop, 10_3File (TabIndex 9).
        _windowsMincho10_3Label.Text = "外部(&N)";

        //
        // windowsMincho10_4File
        //
        _windowsMincho10_4File.Location = new Point(296, 122);
        _windowsMincho10_4File.Name = "windowsMincho10_4File";
        _windowsMincho10_4File.Size = new Size(132, 21);
        _windowsMincho10_4File.TabIndex = 11;

        //
        // windowsMincho10_4Label
        //
        _windowsMincho10_4Label.AutoSize = true;
        _windowsMincho10_4Label.Location = new Point(237, 125);
        _windowsMincho10_4Label.Name = "windowsMincho10_4Label";
        _windowsMincho10_4Label.Size = new Size(53, 12);
        _windowsMincho10_4Label.TabIndex = 10;
        _windowsMincho10_4Label.Text = "data.win_4";

        //
        // windowsMincho10_5File
        //
        _windowsMincho10_5File.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _windowsMincho10_5File.Location = new Point(94, 68);
        _windowsMincho10_5File.Name = "windowsMincho10_5File";
        _windowsMincho10_5File.Size = new Size(334, 21);
        _windowsMincho10_5File.TabIndex = 5;

        //
        // windowsMincho10_5Label
        //
        _windowsMincho10_5Label.AutoSize = true;
        _windowsMincho10_5Label.Location = new Point(15, 71);
        _windowsMincho10_5Label.Name = "windowsMincho10_5Label";
        _windowsMincho10_5Label.Size = new Size(65, 12);
        _windowsMincho10_5Label.TabIndex = 4;
        _windowsMincho10_5Label.Text = "data.win_5";

        //
        // windowsMincho10_6Label
        //
        _windowsMincho10_6Label.AutoSize = true;
        _windowsMincho10_6Label.Location = new Point(15, 152);
        _windowsMincho10_6Label.Name = "windowsMincho10_6Label";
        _windowsMincho10_6Label.Size = new Size(41, 12);
        _windowsMincho10_6Label.TabIndex = 12;
        // Alt+R works the same way here, passing focus from TabIndex 12 to the multiline 10_6File
        // at 13.
        _windowsMincho10_6Label.Text = "置換(&R)";

        //
        // windowsMincho10_6File
        //
        _windowsMincho10_6File.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        // Anchored on all four sides, this is the only box that grows in both height and width
        // when the panel is resized.
        _windowsMincho10_6File.Location = new Point(94, 149);
        _windowsMincho10_6File.Multiline = true;
        _windowsMincho10_6File.Name = "windowsMincho10_6File";
        _windowsMincho10_6File.Size = new Size(334, 75);
        _windowsMincho10_6File.TabIndex = 13;

        //
        // windowsMincho10_7Label
        //
        _windowsMincho10_7Label.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        _windowsMincho10_7Label.AutoSize = true;
        // This label shares the bottom anchor and row with the checkbox (y 230/231), so the two
        // stay aligned as the panel resizes.
        _windowsMincho10_7Label.Location = new Point(15, 231);
        _windowsMincho10_7Label.Name = "windowsMincho10_7Label";
        _windowsMincho10_7Label.Size = new Size(65, 12);
        _windowsMincho10_7Label.TabIndex = 14;
        _windowsMincho10_7Label.Text = "data.win_7";

        //
        // windowsMincho10_7File
        //
        _windowsMincho10_7File.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _windowsMincho10_7File.Location = new Point(94, 95);
        _windowsMincho10_7File.Name = "windowsMincho10_7File";
        _windowsMincho10_7File.Size = new Size(334, 21);
        _windowsMincho10_7File.TabIndex = 7;

        //
        // windowsMincho10_8Label
        //
        _windowsMincho10_8Label.AutoSize = true;
        // At y=98 this label lines up with 10_7File (y=95), and its TabIndex 6 comes just before
        // that box's 7.
        _windowsMincho10_8Label.Location = new Point(15, 98);
        _windowsMincho10_8Label.Name = "windowsMincho10_8Label";
        _windowsMincho10_8Label.Size = new Size(65, 12);
        _windowsMincho10_8Label.TabIndex = 6;
        _windowsMincho10_8Label.Text = "data.win_8";

        //
        // NppBoxingVertical
        //
        AutoScaleDimensions = new SizeF(6F, 12F);
        AutoScaleMode = AutoScaleMode.Font;
        // Add order sets z-order: the first control added is drawn on top. The rows do not
        // overlap, so the order matters only if controls are moved.
        Controls.Add(_windowsMincho10_7Label);
        Controls.Add(_windowsMincho10_6Label);
        Controls.Add(_windowsMincho10_4Label);
        Controls.Add(_windowsMincho10_3Label);
        Controls.Add(_windowsMincho10_8Label);
        Controls.Add(_windowsMincho10_5Label);
        Controls.Add(_windowsMincho10_2Label);
        Controls.Add(_windowsMincho10_4File);
        Controls.Add(_windowsMincho10_3File);
        Controls.Add(_windowsMincho10_6File);
        Controls.Add(_windowsMincho10_7File);
        Controls.Add(_windowsMincho10_5File);
        Controls.Add(_windowsMincho10_2File);
        Controls.Add(_windowsMincho10_1File);
        Controls.Add(_windowsMincho10_1Label);
        Controls.Add(_useControlCharacterReplacement);
        Name = "NppBoxingVertical";
        Size = new Size(448, 258);
        // The settings are loaded only when this Load event fires, not during construction.
        Load += _OnLoad;
        // ResumeLayout(false) skips an immediate pass. PerformLayout then arranges everything once
        // with all anchors in place.
        ResumeLayout(false);
        PerformLayout();

    }

    /// <summary>
    /// These handlers write on every TextChanged, so each keystroke pushes the box's full current
    /// text under its key.
    /// </summary>
    private void _windowsMincho10_1File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_1_BOX, _windowsMincho10_1File.Text); }
    private void _windowsMincho10_2File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_2_BOX, _windowsMincho10_2File.Text); }
    private void _windowsMincho10_4File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_4_BOX, _windowsMincho10_4File.Text); }
    private void _windowsMincho10_5File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_5_BOX, _windowsMincho10_5File.Text); }
    private void _windowsMincho10_3File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_3_BOX, _windowsMincho10_3File.Text); }
    private void _windowsMincho10_7File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_7_BOX, _windowsMincho10_7File.Text); }
    private void _windowsMincho10_6File_TextChanged(object sender, EventArgs e) { Setting(Files.WIN_MINCHO_10_6_BOX, _windowsMincho10_6File.Text); }
    /// <summary>
    /// bool.ToString yields "True" or "False". "True" matches bool.TrueString, which the Load
    /// handler compares against, so the flag survives a save and reload.
    /// </summary>
    private void _useControlCharacterReplacement_CheckedChanged(object sender, EventArgs e) { Setting(Files.USE_CONTROL_CHARACTER_REPLACEMENT, _useControlCharacterReplacement.Checked.ToString()); }
}

/// <summary>
/// Bundles a font's logical data and descriptor with a list of character sets, so callers can ask
/// whether any of them is Chinese.
/// </summary>
public sealed class FontCharSetSelection
{
    private readonly LogFont _fontLogData;
    private readonly FontDescriptor _descriptor;
    private readonly ICollection<FontCharSet> _charSets;

    public FontCharSetSelection(LogFont fontLogData, FontDescriptor descriptor)
    {
        _fontLogData = fontLogData;
        _descriptor = descriptor;
        // The list is seeded with the font's own charset, so it starts with exactly one entry.
        _charSets = new List<FontCharSet> { fontLogData.CharSet };
    }
    public LogFont FontLogData() => _fontLogData;
    public FontDescriptor Descriptor() => _descriptor;

    /// <summary>
    /// This returns the stored list itself, not a copy. Anything a caller adds is seen by later
    /// HasChineseCharSet calls.
    /// </summary>
    public ICollection<FontCharSet> CharSets() => _charSets;

    /// <summary>
    /// Returns true as soon as one entry is Gb2312 or ChineseBig5. For example, a list holding only
    /// the font's own Gb2312 charset returns true on the first element.
    /// </summary>
    public bool HasChineseCharSet()
    {
        foreach (var charSet in CharSets())
        {
            if (charSet == FontCharSet.Gb2312 || charSet == FontCharSet.ChineseBig5) { return true; }
        }

        // Reached only when no entry matched, including when the list has been emptied.
        return false;
    }
}
