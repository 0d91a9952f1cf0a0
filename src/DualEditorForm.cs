/*
 * Converts the text in a left Scintilla editor code point by code point into a right result
 * editor, using per-direction custom maps, variant tables from ResourceLoader and a set of option
 * check boxes whose values are persisted through EditorSettings. Convert builds the output with a
 * StringBuilder for plain text and flushes it before every styled run, so indicator styles 11 to
 * 14 land on exactly the converted, ambiguous, highlighted or protected characters. Those styles
 * then drive later interaction: hotspot clicks and arrow keys cycle a character through its
 * variants, and marked files save and reload the styled ranges. Find and replace match characters
 * through CharacterProperties.Matches rather than exact text, and both editors can keep their
 * first visible line in step through a debounce timer. DualEditorForm_Load must run before
 * anything that reads settings, since that field is only assigned there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ScintillaNET;

public sealed class DualEditorForm : FormBase
{
	/// <summary>
	/// Host editor settings, fetched in DualEditorForm_Load; every option handler reads and writes
	/// through it.
	/// </summary>
	private EditorSettings settings;

	/// <summary>
	/// Editor window for leftMap, created on first use and recreated after it has been disposed.
	/// </summary>
	private SymbolEditorForm leftMapEditor;

	private SymbolEditorForm rightMapEditor;

	private Scintilla activeEditor;

	/// <summary>
	/// True while Convert is appending to the result editor, so OnEditorScrolled ignores the scroll
	/// events it causes.
	/// </summary>
	private bool converting;

	/// <summary>
	/// True between ResizeBegin and ResizeEnd, so layout scrolling during a resize is not mirrored
	/// between editors.
	/// </summary>
	private bool resizing;

	/// <summary>
	/// First visible line seen by the last scroll event while syncTimer was running; a change
	/// restarts the timer instead of syncing.
	/// </summary>
	private int lastFirstVisibleLine;

	private IContainer components;

	private TableLayoutPanel editorLayout;

	private Scintilla sourceEditor;

	private Scintilla resultEditor;

	private ComboBox directionComboBox;

	private CheckBox extendedCharsCheckBox;

	private CheckBox compatibilityCheckBox;

	private Button convertButton;

	private Label directionLabel;

	private TabControl tabControl;

	private TabPage convertTabPage;

	private TabPage optionsTabPage;

	private CheckBox customMapsCheckBox;

	private CheckBox clearBeforePasteCheckBox;

	private CheckBox markAmbiguousCheckBox;

	private CheckBox copyResultCheckBox;

	private CheckBox markConvertedCheckBox;

	private ContextMenuStrip editorContextMenu;

	private Button findButton;

	private Label findLabel;

	private ComboBox findComboBox;

	private Label replaceLabel;

	private ComboBox replaceComboBox;

	private Button replaceButton;

	private CheckBox syncScrollCheckBox;

	private CheckBox lineNumbersCheckBox;

	private OpenFileDialog openFileDialog;

	private SaveFileDialog saveFileDialog;

	private GroupBox highlightGroupBox;

	private TextBox secondCharsTextBox;

	private Label secondCharsLabel;

	private TextBox firstCharsTextBox;

	private Label firstCharsLabel;

	private GroupBox behaviourGroupBox;

	private CheckBox highlightCharsCheckBox;

	private GroupBox protectGroupBox;

	private CheckBox protectCheckBox;

	private TextBox protectEndTextBox;

	private Label protectEndLabel;

	private TextBox protectStartTextBox;

	private Label protectStartLabel;

	private ContextMenuStrip candidatesMenu;

	private ToolStripButton variantKeysButton;

	private Button customMapsButton;

	private ContextMenuStrip customMapsMenu;

	/// <summary>
	/// Shared by every form instance; ReplaceComboBox_DropDown uses it as the word source when
	/// extended characters are enabled.
	/// </summary>
	private static readonly IWordSource extendedWordSource = new DefaultWordSet();

	/// <summary>
	/// Custom map used when direction is 2; it is also a variant source in GetVariants.
	/// </summary>
	private CharacterMap rightMap = new CharacterMap();

	/// <summary>
	/// Custom map used when direction is 1; it is also a variant source in GetVariants.
	/// </summary>
	private CharacterMap leftMap = new CharacterMap();

	/// <summary>
	/// Debounces wheel scrolling: OnEditorScrolled starts it, and SyncTimer_Tick does one sync and
	/// stops it.
	/// </summary>
	private System.Windows.Forms.Timer syncTimer = new System.Windows.Forms.Timer();

	/// <summary>
	/// LoadCustomMaps and the leftMap editor both use this path, so they read and write the same
	/// file.
	/// </summary>
	public static string GetLeftFilePath()
	{
		return ArchiveReader.DataDirectory + StringTable.Get(1483899242);
	}

	public static string GetRightFilePath()
	{
		return ArchiveReader.DataDirectory + StringTable.Get(1483899215);
	}

	public DualEditorForm()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// Only the Simplified and Traditional modes pick a direction and run a conversion; any other
	/// mode just fills the source editor. Convert reads settings.Direction(), so the new index only
	/// takes effect through DirectionComboBox_SelectedIndexChanged, which DualEditorForm_Load
	/// subscribes.
	/// </summary>
	public void SetLeftText(string text, ByteMode mode)
	{
		sourceEditor.Text = text;
		switch (mode)
		{
		default:
			return;
		case ByteMode.Simplified:
			directionComboBox.SelectedIndex = 2;
			break;
		case ByteMode.Traditional:
			directionComboBox.SelectedIndex = 1;
			break;
		}
		convertButton.PerformClick();
	}

	private void DualEditorForm_Load(object sender, EventArgs e)
	{
		ControlBinder.SetIcon(this, ImageResources.GetImage7());
		// The designed size becomes the smallest size the window can be dragged to.
		base.MinimumSize = base.Size;
		settings = this.GetHost().GetEditorSettings();
		variantKeysButton.Checked = settings.VariantKeys();
		variantKeysButton.CheckedChanged += VariantKeysButton_CheckedChanged;
		copyResultCheckBox.Checked = settings.CopyResult();
		copyResultCheckBox.CheckedChanged += CopyResultCheckBox_CheckedChanged;
		EditorHelper.ConfigureEditor(sourceEditor);
		sourceEditor.GotFocus += SourceEditor_GotFocus;
		sourceEditor.DragEnter += SourceEditor_DragEnter;
		sourceEditor.DragDrop += SourceEditor_DragDrop;
		EditorHelper.ConfigureEditor(resultEditor);
		resultEditor.GotFocus += ResultEditor_GotFocus;
		resultEditor.DragEnter += ResultEditor_DragEnter;
		resultEditor.HotspotReleaseClick += this.ResultEditor_HotspotReleaseClick;
		syncScrollCheckBox.Checked = settings.SyncScroll();
		syncScrollCheckBox.CheckedChanged += SyncScrollCheckBox_CheckedChanged;
		syncTimer.Interval = 50;
		syncTimer.Tick += SyncTimer_Tick;
		sourceEditor.MouseWheel += this.OnEditorScrolled;
		sourceEditor.Scroll += this.SourceEditor_Scroll;
		sourceEditor.KeyDown += this.SourceEditor_KeyDown;
		sourceEditor.KeyUp += SourceEditor_KeyUp;
		sourceEditor.TextChanged += SourceEditor_TextChanged;
		resultEditor.MouseWheel += this.OnEditorScrolled;
		resultEditor.Scroll += this.ResultEditor_Scroll;
		resultEditor.KeyDown += ResultEditor_KeyDown;
		resultEditor.KeyUp += ResultEditor_KeyUp;
		resultEditor.TextChanged += ResultEditor_TextChanged;
		ResizeEnd += Form_ResizeEnd;
		ResizeBegin += Form_ResizeBegin;
		base.Resize += Form_Resize;
		resultEditor.Size = sourceEditor.Size;
		sourceEditor.Font = MessageBoxHelper.ScaleFont(sourceEditor.Font, this.GetHost().GetDisplayOptions().GetFontSize());
		resultEditor.Font = MessageBoxHelper.ScaleFont(resultEditor.Font, this.GetHost().GetDisplayOptions().GetFontSize());
		// Styles 11 to 13 are hotspots that open the candidates menu on click; 14 marks protected
		// spans and is not clickable.
		this.SetupIndicator(11, Color.Red, hotspot: true);
		this.SetupIndicator(12, Color.DeepPink, hotspot: true);
		this.SetupIndicator(13, Color.DarkBlue, hotspot: true);
		this.SetupIndicator(14, Color.DarkGreen, hotspot: false);
		compatibilityCheckBox.Checked = settings.Compatibility();
		compatibilityCheckBox.CheckedChanged += CompatibilityCheckBox_CheckedChanged;
		clearBeforePasteCheckBox.Checked = settings.ClearBeforePaste();
		clearBeforePasteCheckBox.CheckedChanged += ClearBeforePasteCheckBox_CheckedChanged;
		firstCharsTextBox.Text = settings.HighlightTraditional();
		firstCharsTextBox.TextChanged += FirstCharsTextBox_TextChanged;
		secondCharsTextBox.Text = settings.HighlightSimplified();
		secondCharsTextBox.TextChanged += SecondCharsTextBox_TextChanged;
		customMapsButton.Click += CustomMapsButton_Click;
		// For protect, custom maps and highlight, the handler is attached before Checked is set so
		// it runs during load. That enables the dependent text boxes and loads the map files. Most
		// other boxes set Checked first, so loading does not write the value back.
		protectCheckBox.CheckedChanged += ProtectCheckBox_CheckedChanged;
		protectCheckBox.Checked = settings.Protect();
		customMapsCheckBox.CheckedChanged += CustomMapsCheckBox_CheckedChanged;
		customMapsCheckBox.Checked = settings.CustomMaps();
		markConvertedCheckBox.Checked = settings.MarkConverted();
		markConvertedCheckBox.CheckedChanged += MarkConvertedCheckBox_CheckedChanged;
		highlightCharsCheckBox.CheckedChanged += HighlightCharsCheckBox_CheckedChanged;
		highlightCharsCheckBox.Checked = settings.Highlight();
		markAmbiguousCheckBox.Checked = settings.MarkAmbiguous();
		markAmbiguousCheckBox.CheckedChanged += MarkAmbiguousCheckBox_CheckedChanged;
		compatibilityCheckBox.Checked = settings.Compatibility();
		compatibilityCheckBox.CheckedChanged += CompatibilityCheckBox_Changed;
		// A stored 0 means no marker and is shown as an empty box.
		protectStartTextBox.Text = ((settings.ProtectStart() != 0) ? settings.ProtectStart().ToString() : string.Empty);
		protectStartTextBox.TextChanged += ProtectStartTextBox_TextChanged;
		protectEndTextBox.Text = ((settings.ProtectEnd() != 0) ? settings.ProtectEnd().ToString() : string.Empty);
		protectEndTextBox.TextChanged += ProtectEndTextBox_TextChanged;
		// The find and replace boxes get a large font so single characters are easy to read.
		replaceComboBox.Font = new Font(replaceComboBox.Font.FontFamily, 18f);
		replaceComboBox.DropDown += ReplaceComboBox_DropDown;
		findComboBox.Font = new Font(findComboBox.Font.FontFamily, 18f);
		findComboBox.GotFocus += FindComboBox_GotFocus;
		findComboBox.LostFocus += FindComboBox_LostFocus;
		ControlBinder.SetSelectedIndex(directionComboBox, settings.Direction());
		directionComboBox.SelectedIndexChanged += DirectionComboBox_SelectedIndexChanged;
		lineNumbersCheckBox.Checked = settings.LineNumbers();
		lineNumbersCheckBox.CheckedChanged += LineNumbersCheckBox_CheckedChanged;
		extendedCharsCheckBox.Checked = settings.ExtendedChars();
		extendedCharsCheckBox.CheckedChanged += ExtendedCharsCheckBox_CheckedChanged;
		base.Invalidated += this.Form_Invalidated;
	}

	/// <summary>
	/// Does nothing unless synchronized scrolling is on; the editor and key handlers below call
	/// this for every event.
	/// </summary>
	private void SyncFirstLine(Scintilla source, Scintilla target)
	{
		if (settings.SyncScroll())
		{
			target.Lines.FirstVisibleIndex = source.Lines.FirstVisibleIndex;
		}
	}

	/// <summary>
	/// The same index is used for the indicator and the style, so 11 to 14 are both at once. Style
	/// fonts copy the result editor's font so marked text keeps the same size.
	/// </summary>
	private void SetupIndicator(int index, Color color, bool hotspot)
	{
		Indicator indicator = resultEditor.Indicators[index];
		Style style = resultEditor.Styles[index];
		indicator.Style = IndicatorStyle.RoundBox;
		style.ForeColor = (indicator.Color = color);
		style.Font = resultEditor.Font;
		style.IsHotspot = hotspot;
	}

	/// <summary>
	/// If the timer is running and the first visible line has moved since the last event, the timer
	/// restarts, so syncing waits until scrolling pauses. In that case Tag keeps the editor that
	/// started the run. Otherwise the sender is recorded as the source and the timer starts.
	/// </summary>
	private void OnEditorScrolled(object sender, EventArgs e)
	{
		if (converting || resizing || !settings.SyncScroll())
		{
			return;
		}
		if (syncTimer.Enabled)
		{
			int firstVisibleIndex = (sender as Scintilla).Lines.FirstVisibleIndex;
			if (lastFirstVisibleLine != firstVisibleIndex)
			{
				lastFirstVisibleLine = firstVisibleIndex;
				syncTimer.Stop();
				syncTimer.Start();
				return;
			}
		}
		syncTimer.Tag = sender;
		syncTimer.Start();
	}

	/// <summary>
	/// Both maps are cleared first, so turning the option off leaves them empty. Each file is
	/// loaded in its own try, so a failure in one is reported and the other still loads.
	/// </summary>
	private void LoadCustomMaps()
	{
		leftMap.Clear();
		rightMap.Clear();
		if (!settings.CustomMaps())
		{
			return;
		}
		try
		{
			leftMap.Load(GetLeftFilePath());
		}
		catch (Exception ex)
		{
			MessageBoxHelper.ShowError(ex.Message);
		}
		try
		{
			rightMap.Load(GetRightFilePath());
		}
		catch (Exception ex2)
		{
			MessageBoxHelper.ShowError(ex2.Message);
		}
	}

	/// <summary>
	/// The result is cleared first because Convert only appends. Scrolling both editors to the
	/// start afterwards overrides the line alignment Convert sets at its end.
	/// </summary>
	private void ConvertButton_Click(object sender, EventArgs e)
	{
		EditorCommands.ClearText(resultEditor);
		this.Convert();
		if (copyResultCheckBox.Checked)
		{
			EditorCommands.SelectAll(resultEditor);
			EditorCommands.Copy(resultEditor);
		}
		tabControl.SelectedTab = convertTabPage;
		EditorCommands.ScrollToStart(sourceEditor);
		EditorCommands.ScrollToStart(resultEditor);
	}

	/// <summary>
	/// Plain output collects in pending and reaches the editor only when a styled piece or the end
	/// of the text forces a flush, which keeps the text in order. The whole append is one undo
	/// action.
	/// </summary>
	private void Convert()
	{
		converting = true;
		resultEditor.UndoRedo.BeginUndoAction();
		StringBuilder pending = new StringBuilder();
		int[] codePoints = CharCodes.ToCodePoints(sourceEditor.Text);
		int count = codePoints.Length;
		int lastMatchEnd = 0;
		CharacterProperties properties = ResourceLoader.GetProperties();
		int direction = settings.Direction();
		if (direction == 0)
		{
			// Direction 0 means automatic: the first 2000 characters are examined, and a
			// Traditional result gives direction 1, anything else direction 2.
			direction = ((ResourceLoader.DetectMode(TextUtil.SafeSubstring(sourceEditor.Text, 0, 2000)) == ByteMode.Traditional) ? 1 : 2);
		}
		CharacterMap customMap = ((direction == 1) ? leftMap : rightMap);
		// Highlighted characters come from the setting that matches the source side of the chosen
		// direction.
		CodePointList<int> highlighted = new CodePointList<int>((direction == 1) ? CharCodes.ToCodePoints(settings.HighlightTraditional()) : CharCodes.ToCodePoints(settings.HighlightSimplified()));
		// With protection off, -1 never equals a code point, so the protected-span branch is never
		// taken.
		int protectStart = ((!settings.Protect()) ? (-1) : settings.ProtectStart());
		for (int index = 0; index < count; index++)
		{
			int codePoint = codePoints[index];
			// A direction that is not positive skips all conversion, and each code point is copied
			// unchanged at the bottom of the loop.
			if (direction > 0)
			{
				// Example: codes [a, «, b, », c] with « and » as markers: start 1, the end marker
				// is found at 3, end becomes 4, and the span «b» is appended with style 14. Index
				// is set to 3, and the loop continues at c.
				if (protectStart == codePoint)
				{
					resultEditor.AppendText(pending.ToString());
					pending.Length = 0;
					int start = index;
					int end = Array.IndexOf(codePoints, settings.ProtectEnd(), start + 1);
					// With no closing marker, the protected span runs to the end of the text.
					if (end == -1)
					{
						end = count - 1;
					}
					end++;
					int[] span = new int[end - start];
					Array.Copy(codePoints, start, span, 0, span.Length);
					this.AppendStyled(resultEditor, pending, CharCodes.FromCodePoints(span), 14);
					index = end - 1;
					continue;
				}
				bool isHighlighted = settings.Highlight() && highlighted.Contains(codePoint);
				if (customMap.Contains(codePoint))
				{
					// lastMatchEnd tells the map where the previous match stopped. A null Text
					// means no match, and the code point falls through to the variant tables.
					CharacterMap.MapEntry entry = customMap.Match(codePoint, codePoints, index, lastMatchEnd);
					if (entry.Text != null)
					{
						int extra = entry.ExtraLength;
						int style;
						// Plain marking (12, 13 or none) applies only to a single-code-point match
						// that is not highlighted and not a phrase with more than one character on
						// either side; all other matches get style 11.
						if (!isHighlighted && extra == 0 && !(entry.IsPhrase & (entry.Text.Length > 1 || (entry.Source != null && entry.Source.ToText().Length > 1))))
						{
							style = settings.MarkAmbiguous() ? 12 : (settings.MarkConverted() ? 13 : 0);
						}
						else
						{
							style = 11;
						}
						this.AppendStyled(resultEditor, pending, entry.Text, style);
						// ExtraLength counts the further source code points the match consumed, so
						// they are skipped.
						index += extra;
						lastMatchEnd = index;
						continue;
					}
				}
				if (settings.Compatibility() && UnihanBlocks.IsCompatibilityIdeograph(codePoint))
				{
					// The canonical form replaces the compatibility ideograph for all later steps,
					// including the unchanged copy at the end of the loop.
					codePoint = properties.GetCanonical(codePoint);
				}
				int[] variants = ((direction == 1) ? properties.GetSimplified(codePoint) : properties.GetTraditional(codePoint));
				// More than one variant, or flag bit 8, makes the character ambiguous. The first
				// variant is used and may be marked with style 12, but only if extended characters
				// are allowed or it lies in the unified CJK block.
				if (variants.Length > 1 || ((int)properties.GetFlags(codePoint) & 8) != 0)
				{
					if (variants.Length != 0)
					{
						if (settings.ExtendedChars() || UnihanBlocks.UnifiedCjk.Covers(variants[0]))
						{
							this.AppendStyled(resultEditor, pending, char.ConvertFromUtf32(variants[0]), isHighlighted ? 11 : (settings.MarkAmbiguous() ? 12 : (settings.MarkConverted() ? 13 : 0)));
							continue;
						}
					}
					else
					{
						// An ambiguous character with no variants stays as it is and is never
						// marked as ambiguous, only as highlighted or converted.
						this.AppendStyled(resultEditor, pending, char.ConvertFromUtf32(codePoint), isHighlighted ? 11 : (settings.MarkConverted() ? 13 : 0));
						continue;
					}
				}
				else if (variants.Length == 1 && (settings.ExtendedChars() || UnihanBlocks.UnifiedCjk.Covers(variants[0])))
				{
					// With no marking needed, the single variant goes straight into pending and
					// causes no flush.
					if (!settings.MarkConverted() && !isHighlighted)
					{
						pending.Append(CharCodes.ToText(variants[0]));
						continue;
					}
					this.AppendStyled(resultEditor, pending, char.ConvertFromUtf32(variants[0]), isHighlighted ? 11 : 13);
					continue;
				}
			}
			// Code points above the Basic Multilingual Plane need ToText; the rest fit in one
			// char. This is also the route for ambiguous variants outside the allowed blocks and
			// for a single variant that is not allowed.
			if (codePoint > 65535)
			{
				pending.Append(CharCodes.ToText(codePoint));
			}
			else
			{
				pending.Append((char)codePoint);
			}
		}
		resultEditor.AppendText(pending.ToString());
		resultEditor.UndoRedo.EndUndoAction();
		// The result editor is aligned with the source editor's first visible line before
		// converting is cleared, so OnEditorScrolled ignores this move.
		resultEditor.Lines.FirstVisibleIndex = sourceEditor.Lines.FirstVisibleIndex;
		converting = false;
	}

	/// <summary>
	/// Style 0 text only extends pending. Any other style flushes pending first, so earlier plain
	/// text stays in front, and then applies the indicator to the range AppendText returns.
	/// </summary>
	private void AppendStyled(Scintilla editor, StringBuilder pending, string text, int style)
	{
		if (style == 0)
		{
			pending.Append(text);
			return;
		}
		editor.AppendText(pending.ToString());
		pending.Length = 0;
		EditorHelper.ApplyIndicatorStyle(editor.AppendText(text), style);
	}

	/// <summary>
	/// Items are dispatched by their Name, which must equal one of the keys below. editor is set
	/// only when the owning menu is a ContextMenuStrip opened over a Scintilla; toolbar buttons and
	/// drop-down items leave it null.
	/// </summary>
	private void MenuItem_Clicked(object sender, ToolStripItemClickedEventArgs e)
	{
		ToolStripItem clickedItem = e.ClickedItem;
		ControlBinder.HandleItemClick(clickedItem);
		ContextMenuStrip contextMenuStrip = clickedItem.Owner as ContextMenuStrip;
		Scintilla editor = ((contextMenuStrip != null) ? (contextMenuStrip.SourceControl as Scintilla) : null);
		string key = clickedItem.Name;
		if (key == null)
		{
			return;
		}
		// The table is built on the first click and kept in CommandLookup.Map. Going by the Names
		// set in InitializeComponent, 0 to 3 are copyResult, back, forward and paste, and 4 to 7
		// are lookup, copy, undo and redo. 8 to 12 are the open and save file items, and 13 and 14
		// edit the left and right maps.
		if (CommandLookup.Map == null)
		{
			Dictionary<string, int> dictionary = new Dictionary<string, int>(15);
			dictionary.Add(StringTable.Get(1483901064), 0);
			dictionary.Add(StringTable.Get(1483917319), 1);
			dictionary.Add(StringTable.Get(1483917811), 2);
			dictionary.Add(StringTable.Get(1483928669), 3);
			dictionary.Add(StringTable.Get(1483929414), 4);
			dictionary.Add(StringTable.Get(1483917539), 5);
			dictionary.Add(StringTable.Get(1483901053), 6);
			dictionary.Add(StringTable.Get(1483901012), 7);
			dictionary.Add(StringTable.Get(1483899168), 8);
			dictionary.Add(StringTable.Get(1483899197), 9);
			dictionary.Add(StringTable.Get(1483899162), 10);
			dictionary.Add(StringTable.Get(1483899636), 11);
			dictionary.Add(StringTable.Get(1483899598), 12);
			dictionary.Add(StringTable.Get(1483899608), 13);
			dictionary.Add(StringTable.Get(1483899575), 14);
			CommandLookup.Map = dictionary;
		}
		int command;
		if (!CommandLookup.Map.TryGetValue(key, out command))
		{
			return;
		}
		switch (command)
		{
		default:
			return;
		case 0:
			// With nothing selected, the whole result is copied.
			if (resultEditor.Selection.Length == 0)
			{
				EditorCommands.SelectAll(resultEditor);
			}
			EditorCommands.Copy(resultEditor);
			break;
		case 1:
			resultEditor.DocumentNavigation.NavigateBackward();
			break;
		case 2:
			resultEditor.DocumentNavigation.NavigateForward();
			break;
		case 3:
			// Clearing and pasting share one undo action, so one undo restores the earlier source
			// text.
			sourceEditor.UndoRedo.BeginUndoAction();
			if (clearBeforePasteCheckBox.Checked)
			{
				EditorCommands.ClearText(sourceEditor);
			}
			EditorCommands.Paste(sourceEditor);
			sourceEditor.UndoRedo.EndUndoAction();
			break;
		case 4:
			if (editor.Selection.Length <= 0)
			{
				break;
			}
			(this.GetMainWindow() as LookupForm).ShowLookup(editor.Selection.Text, execute: false);
			this.GetMainWindow().BringToFront();
			break;
		case 5:
			if (editor == null || editor.Selection.Length <= 0)
			{
				break;
			}
			EditorCommands.Copy(editor);
			break;
		case 6:
			if (editor != null)
			{
				editor.UndoRedo.Undo();
			}
			break;
		case 7:
			if (editor != null)
			{
				editor.UndoRedo.Redo();
			}
			break;
		case 8:
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				break;
			}
			EditorCommands.LoadFile(sourceEditor, openFileDialog.FileName, null);
			break;
		case 9:
		{
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				break;
			}
			Encoding encoding;
			// Cancelling the encoding dialog leaves the source editor unchanged.
			using (EncodingDialog encodingDialog = new EncodingDialog())
			{
				if (encodingDialog.ShowDialog() != DialogResult.OK)
				{
					break;
				}
				encoding = encodingDialog.GetEncoding();
			}
			EditorCommands.LoadFile(sourceEditor, openFileDialog.FileName, encoding);
			break;
		}
		case 10:
		{
			OpenFileDialog markedOpenDialog = new OpenFileDialog();
			markedOpenDialog.DefaultExt = StringTable.Get(1483899522);
			markedOpenDialog.Filter = StringTable.Get(1483899529);
			markedOpenDialog.Title = StringTable.Get(1483899500);
			using (OpenFileDialog dialog = markedOpenDialog)
			{
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					break;
				}
				using (FileStream fileStream = new FileStream(dialog.FileName, FileMode.Open))
				{
					using (DataReader reader = new DataReader(fileStream, Encoding.Unicode))
					{
						// A marked file holds the text, a group count, and then for each group a
						// style, a range count and start/end pairs.
						resultEditor.Text = reader.ReadString();
						int styleCount = reader.ReadInt32();
						for (int j = 0; j < styleCount; j++)
						{
							this.ReadIndicatorRanges(reader);
						}
					}
				}
			}
			break;
		}
		case 11:
		{
			SaveFileDialog markedSaveDialog = new SaveFileDialog();
			markedSaveDialog.DefaultExt = StringTable.Get(1483899522);
			markedSaveDialog.Filter = StringTable.Get(1483899529);
			markedSaveDialog.Title = StringTable.Get(1483899515);
			using (SaveFileDialog dialog = markedSaveDialog)
			{
				if (dialog.ShowDialog() != DialogResult.OK)
				{
					break;
				}
				using (FileStream fileStream = new FileStream(dialog.FileName, FileMode.Create))
				{
					using (DataReader writer = new DataReader(fileStream, Encoding.Unicode))
					{
						writer.Write(resultEditor.Text);
						// The count is 3 because exactly three styles, 13, 12 and 11, are written
						// after it.
						writer.Write(3);
						this.WriteIndicatorRanges(writer, 13);
						this.WriteIndicatorRanges(writer, 12);
						this.WriteIndicatorRanges(writer, 11);
					}
				}
			}
			break;
		}
		case 12:
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				break;
			}
			EditorCommands.SaveFile(resultEditor, saveFileDialog.FileName, Encoding.UTF8);
			break;
		case 13:
			// A map editor closed by the user is disposed, so a new one is made for the same map
			// and file path.
			if (leftMapEditor == null || leftMapEditor.IsDisposed)
			{
				leftMapEditor = new SymbolEditorForm(leftMap);
				leftMapEditor.SetOwnerForm(this);
				leftMapEditor.SetHost(this.GetHost());
				leftMapEditor.SetFilePath(GetLeftFilePath());
			}
			leftMapEditor.Show();
			break;
		case 14:
			if (rightMapEditor == null || rightMapEditor.IsDisposed)
			{
				rightMapEditor = new SymbolEditorForm(rightMap);
				rightMapEditor.SetOwnerForm(this);
				rightMapEditor.SetHost(this.GetHost());
				rightMapEditor.SetFilePath(GetRightFilePath());
			}
			rightMapEditor.Show();
			break;
		}
	}

	/// <summary>
	/// C# evaluates arguments left to right, so the first ReadInt32 is the start and the second the
	/// end, matching the order WriteIndicatorRanges writes.
	/// </summary>
	private void ReadIndicatorRanges(DataReader reader)
	{
		int style = reader.ReadInt32();
		for (int remaining = reader.ReadInt32(); remaining > 0; remaining--)
		{
			EditorHelper.CreateIndicatorRange(resultEditor, style, reader.ReadInt32(), reader.ReadInt32());
		}
	}

	private void WriteIndicatorRanges(DataReader writer, int style)
	{
		List<Range> list = EditorHelper.GetIndicatorRanges(resultEditor, style);
		writer.Write(style);
		writer.Write(list.Count);
		foreach (Range item in list)
		{
			writer.Write(item.Start);
			writer.Write(item.End);
		}
	}

	/// <summary>
	/// Items 0 and 1 are lookup and copy, in the order set in InitializeComponent. Lookup appears
	/// only for a selection of 1 to 64, copy for any non-empty selection.
	/// </summary>
	private void EditorContextMenu_Opening(object sender, CancelEventArgs e)
	{
		ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
		int length = (contextMenuStrip.SourceControl as Scintilla).Selection.Length;
		contextMenuStrip.Items[0].Visible = length > 0 && length <= 64;
		contextMenuStrip.Items[1].Visible = length > 0;
	}

	private void FindButton_Click(object sender, EventArgs e)
	{
		int[] pattern = CharCodes.ToCodePoints(findComboBox.Text);
		if (pattern.Length == 0)
		{
			MessageBoxHelper.ShowWarning(StringTable.Get(1483899478));
			findComboBox.Focus();
			return;
		}
		// notFound is a bit set: 1 means the source editor had no further match, 2 the result
		// editor. Example: a match in the source only gives 2.
		int notFound = ((!FindNext(pattern, sourceEditor, forward: true)) ? 1 : 0) + ((!FindNext(pattern, resultEditor, forward: true)) ? 2 : 0);
		if (notFound == 0)
		{
			return;
		}
		// Only when both editors fail does the search wrap and run again from the top of each
		// document up to the caret.
		if (notFound == 3)
		{
			notFound = ((!FindNext(pattern, sourceEditor, forward: false)) ? 1 : 0) + ((!FindNext(pattern, resultEditor, forward: false)) ? 2 : 0);
			if (notFound == 0)
			{
				return;
			}
		}
		string target = ((notFound == 2) ? StringTable.Get(1483899448) : ((notFound != 1) ? StringTable.Get(1483899435) : StringTable.Get(1483899407)));
		MessageBoxHelper.ShowWarning(StringTable.Get(1483899410) + target + StringTable.Get(1483899419));
	}

	private void ReplaceButton_Click(object sender, EventArgs e)
	{
		if (findComboBox.Text.Length == 0)
		{
			MessageBoxHelper.ShowWarning(StringTable.Get(1483899890));
		}
		else
		{
			// The replacement is made only when the current result selection matches the search
			// text; either way the next match is then found.
			if (MatchesFindText(resultEditor.Selection.Text))
			{
				resultEditor.Selection.Text = replaceComboBox.Text;
			}
			findButton.PerformClick();
		}
	}

	/// <summary>
	/// 文字与查找文字逐字相同或互为异体（与查找的匹配方式一致）。
	/// </summary>
	private bool MatchesFindText(string text)
	{
		// Lengths are compared in code points, and each pair must satisfy Matches, so a variant of
		// a search character also matches.
		int[] codes = CharCodes.ToCodePoints(text);
		int[] pattern = CharCodes.ToCodePoints(findComboBox.Text);
		CharacterProperties properties = ResourceLoader.GetProperties();
		if (codes.Length != pattern.Length)
		{
			return false;
		}
		for (int i = 0; i < codes.Length; i++)
		{
			if (!properties.Matches(codes[i], pattern[i]))
			{
				return false;
			}
		}
		return true;
	}

	private static bool FindNext(int[] pattern, Scintilla editor, bool forward)
	{
		LineCollection lines = editor.Lines;
		Line caretLine = lines[editor.Caret.LineNumber];
		int patternLength = pattern.Length;
		CharacterProperties properties = ResourceLoader.GetProperties();
		bool found = false;
		// Forward: from the caret to the end of its line, then each later line in full, until a
		// match or the last line.
		if (forward)
		{
			Line line = caretLine;
			int start = editor.Caret.Position;
			int end = line.EndPosition;
			while (!(found = FindInRange(pattern, editor, start, end, patternLength, properties)) && !EditorCommands.IsEnd(line.Next))
			{
				line = line.Next;
				start = line.StartPosition;
				end = line.EndPosition;
			}
		}
		else
		{
			// Backward: every line from the top, stopping at the caret on the caret line. This
			// gives the first match in the document before the caret, not the nearest one.
			int caret = editor.Caret.Position;
			Line line = lines[0];
			Line next;
			do
			{
				int start = line.StartPosition;
				int end = ReferenceEquals(line, caretLine) ? caret : line.EndPosition;
				if ((found = FindInRange(pattern, editor, start, end, patternLength, properties)) || ReferenceEquals(line, caretLine))
				{
					break;
				}
				next = line.Next;
				line = next;
			}
			while (!EditorCommands.IsEnd(next));
		}
		if (found)
		{
			// The view scrolls to the match only when its visible line is outside the lines shown.
			int visibleLine = lines.FromPosition(editor.Selection.Start).VisibleLineNumber;
			int firstVisibleIndex = lines.FirstVisibleIndex;
			if (visibleLine < firstVisibleIndex || visibleLine > firstVisibleIndex + lines.VisibleCount)
			{
				lines.FirstVisibleIndex = visibleLine;
			}
		}
		return found;
	}

	/// <summary>
	/// Offsets are counted as UTF-8 byte widths (1 to 4 per code point) and added to rangeStart, so
	/// selection positions here are treated as byte positions.
	/// </summary>
	private static bool FindInRange(int[] pattern, Scintilla editor, int rangeStart, int rangeEnd, int patternLength, CharacterProperties properties)
	{
		string text = new Range(rangeStart, rangeEnd, editor).Text;
		int byteOffset = 0;
		int matched = 0;
		int matchStart = -1;
		int matchIndex = 0;
		int firstCodePoint = 0;
		int length = text.Length;
		for (int k = 0; k < length; k++)
		{
			int codePoint = text[k];
			// A surrogate pair is joined into one code point, and k moves onto the low surrogate.
			if (char.IsHighSurrogate((char)codePoint) && ++k < length)
			{
				codePoint = char.ConvertToUtf32((char)codePoint, text[k]);
			}
			if (properties.Matches(codePoint, pattern[matched]))
			{
				if (matched == 0)
				{
					matchStart = byteOffset;
					matchIndex = k;
					firstCodePoint = codePoint;
				}
				matched++;
				if (matched == patternLength)
				{
					// The last matched character's width is added here because the return skips
					// the shared width step below.
					if (codePoint < 128)
					{
						byteOffset++;
					}
					else if (codePoint < 2048)
					{
						byteOffset += 2;
					}
					else if (codePoint < 65536)
					{
						byteOffset += 3;
					}
					else
					{
						byteOffset += 4;
					}
					editor.Selection.Start = rangeStart + matchStart;
					editor.Selection.Length = byteOffset - matchStart;
					return true;
				}
			}
			else if (matched > 0)
			{
				// 从这次匹配的首字之后重新找起
				matched = 0;
				// Example: pattern ab in aab. The second a fails, so k returns to 0 and byteOffset
				// to 0, and the width step moves past the first a. Matching then restarts at index
				// 1 and selects start 1, length 2.
				k = matchIndex;
				codePoint = firstCodePoint;
				byteOffset = matchStart;
				matchStart = -1;
			}
			if (codePoint < 128)
			{
				byteOffset++;
			}
			else if (codePoint < 2048)
			{
				byteOffset += 2;
			}
			else if (codePoint < 65536)
			{
				byteOffset += 3;
			}
			else
			{
				byteOffset += 4;
			}
		}
		return false;
	}

	/// <summary>
	/// Active only with variant keys on. Every arrow key is marked handled, even when nothing
	/// changes, so the caret never moves with it. Left and Right select the previous or next run of
	/// style 11.
	/// </summary>
	private void ResultEditor_VariantKeyDown(object sender, KeyEventArgs e)
	{
		if (!settings.VariantKeys())
		{
			return;
		}
		int style = 11;
		switch (e.KeyData)
		{
		default:
			return;
		case Keys.Right:
		{
			Selection selection = resultEditor.Selection;
			if (EditorHelper.FindStyleRunBetween(resultEditor, style, selection.End, resultEditor.TextLength) is Range range)
			{
				range.Select();
			}
			e.Handled = true;
			break;
		}
		case Keys.Left:
		{
			Selection selection = resultEditor.Selection;
			if (EditorHelper.FindStyleRunBetween(resultEditor, style, selection.Start, 0) is Range range)
			{
				range.Select();
			}
			e.Handled = true;
			break;
		}
		case Keys.Up:
		{
			Selection selection = resultEditor.Selection;
			// Up and Down act only on a single selected code point of style 11. Fewer than 5
			// selected units covers a four-byte character.
			if (selection.Length < 5 && CharCodes.IsSingleCodePoint(selection.Text) && resultEditor.Styles.GetStyleAt(selection.Start) == style)
			{
				int current = CharCodes.FirstCodePoint(selection.Text);
				int[] variants = this.GetVariants(current);
				int position = Array.BinarySearch(variants, current);
				// The sorted list wraps around: for [A, B, C], Up from B gives A and Up from A
				// gives C.
				int previous = ((position <= 0) ? variants[variants.Length - 1] : variants[position - 1]);
				EditorHelper.SetRangeText(selection.Range, char.ConvertFromUtf32(previous));
				EditorHelper.ApplyIndicatorStyle(selection.Range, style);
			}
			e.Handled = true;
			break;
		}
		case Keys.Down:
		{
			Selection selection = resultEditor.Selection;
			if (selection.Length < 5 && CharCodes.IsSingleCodePoint(selection.Text) && resultEditor.Styles.GetStyleAt(selection.Start) == style)
			{
				int current = CharCodes.FirstCodePoint(selection.Text);
				int[] variants = this.GetVariants(current);
				int position = Array.BinarySearch(variants, current);
				// For [A, B, C], Down from B gives C and Down from C wraps to A.
				int following = ((position >= variants.Length - 1) ? variants[0] : variants[position + 1]);
				EditorHelper.SetRangeText(selection.Range, char.ConvertFromUtf32(following));
				EditorHelper.ApplyIndicatorStyle(selection.Range, style);
			}
			e.Handled = true;
			break;
		}
		}
	}

	/// <summary>
	/// The list starts with the code point and its variants, then adds, for each of those, their
	/// variants and both custom maps' mappings. Sorting lets the arrow-key handler use
	/// BinarySearch, and the input code point is always in the list.
	/// </summary>
	private int[] GetVariants(int codePoint)
	{
		CodePointList<int> variants = new CodePointList<int>();
		variants.Add(codePoint);
		CollectionHelper.AddRange(variants, ResourceLoader.GetVariants(codePoint, ByteMode.Both));
		int[] array = variants.ToArray();
		foreach (int item in array)
		{
			CollectionHelper.AddRange(variants, ResourceLoader.GetVariants(item, ByteMode.Both));
			CollectionHelper.AddRange(variants, rightMap.GetMappings(item));
			CollectionHelper.AddRange(variants, leftMap.GetMappings(item));
		}
		array = variants.ToArray();
		Array.Sort(array);
		return array;
	}

	private void CandidatesMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		// The style is read before the character is replaced, and the replacement gets the same
		// style back.
		int currentPos = resultEditor.CurrentPos;
		byte styleAt = resultEditor.Styles.GetStyleAt(currentPos);
		Range range = EditorHelper.SelectCharAt(resultEditor, currentPos);
		EditorHelper.SetRangeText(range, e.ClickedItem.Text);
		EditorHelper.ApplyIndicatorStyle(range, styleAt);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// All toolbar, drop-down and context menu clicks go to MenuItem_Clicked. Each item's Name is
	/// the key it uses to pick a command. The result editor is not anchored on the right, which is
	/// why Form_Resize copies the source editor's width.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ToolStrip sourceToolStrip = new ToolStrip();
		ToolStripDropDownButton sourceFileDropDown = new ToolStripDropDownButton();
		ToolStripMenuItem openSourceMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem openSourceWithEncodingMenuItem = new ToolStripMenuItem();
		this.variantKeysButton = new ToolStripButton();
		ToolStripButton pasteSourceButton = new ToolStripButton();
		ToolStrip resultToolStrip = new ToolStrip();
		ToolStripDropDownButton resultFileDropDown = new ToolStripDropDownButton();
		ToolStripMenuItem openMarkedMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem saveMarkedMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem saveResultMenuItem = new ToolStripMenuItem();
		ToolStripButton copyResultButton = new ToolStripButton();
		ToolStripButton navigateBackButton = new ToolStripButton();
		ToolStripButton navigateForwardButton = new ToolStripButton();
		ToolStripMenuItem undoMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem redoMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem lookupMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem copyMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem editLeftMapMenuItem = new ToolStripMenuItem();
		ToolStripMenuItem editRightMapMenuItem = new ToolStripMenuItem();
		this.editorLayout = new TableLayoutPanel();
		this.sourceEditor = new Scintilla();
		this.editorContextMenu = new ContextMenuStrip(this.components);
		this.resultEditor = new Scintilla();
		this.directionComboBox = new ComboBox();
		this.extendedCharsCheckBox = new CheckBox();
		this.compatibilityCheckBox = new CheckBox();
		this.directionLabel = new Label();
		this.tabControl = new TabControl();
		this.convertTabPage = new TabPage();
		this.replaceLabel = new Label();
		this.replaceComboBox = new ComboBox();
		this.findComboBox = new ComboBox();
		this.replaceButton = new Button();
		this.findButton = new Button();
		this.findLabel = new Label();
		this.optionsTabPage = new TabPage();
		this.protectGroupBox = new GroupBox();
		this.protectEndTextBox = new TextBox();
		this.protectEndLabel = new Label();
		this.protectStartTextBox = new TextBox();
		this.protectStartLabel = new Label();
		this.protectCheckBox = new CheckBox();
		this.behaviourGroupBox = new GroupBox();
		this.clearBeforePasteCheckBox = new CheckBox();
		this.copyResultCheckBox = new CheckBox();
		this.syncScrollCheckBox = new CheckBox();
		this.lineNumbersCheckBox = new CheckBox();
		this.highlightGroupBox = new GroupBox();
		this.highlightCharsCheckBox = new CheckBox();
		this.markAmbiguousCheckBox = new CheckBox();
		this.secondCharsTextBox = new TextBox();
		this.markConvertedCheckBox = new CheckBox();
		this.secondCharsLabel = new Label();
		this.firstCharsLabel = new Label();
		this.firstCharsTextBox = new TextBox();
		this.customMapsButton = new Button();
		this.customMapsCheckBox = new CheckBox();
		this.convertButton = new Button();
		this.openFileDialog = new OpenFileDialog();
		this.saveFileDialog = new SaveFileDialog();
		this.candidatesMenu = new ContextMenuStrip(this.components);
		this.customMapsMenu = new ContextMenuStrip(this.components);
		sourceToolStrip.SuspendLayout();
		resultToolStrip.SuspendLayout();
		this.editorLayout.SuspendLayout();
		((ISupportInitialize)this.sourceEditor).BeginInit();
		this.editorContextMenu.SuspendLayout();
		((ISupportInitialize)this.resultEditor).BeginInit();
		this.tabControl.SuspendLayout();
		this.convertTabPage.SuspendLayout();
		this.optionsTabPage.SuspendLayout();
		this.protectGroupBox.SuspendLayout();
		this.behaviourGroupBox.SuspendLayout();
		this.highlightGroupBox.SuspendLayout();
		this.customMapsMenu.SuspendLayout();
		this.SuspendLayout();
		sourceToolStrip.GripStyle = ToolStripGripStyle.Hidden;
		sourceToolStrip.Items.AddRange(new ToolStripItem[2] { sourceFileDropDown, pasteSourceButton });
		sourceToolStrip.Location = new Point(0, 0);
		sourceToolStrip.Name = StringTable.Get(1483925339);
		sourceToolStrip.Size = new Size(302, 25);
		sourceToolStrip.TabIndex = 0;
		sourceToolStrip.Text = StringTable.Get(1483925339);
		sourceToolStrip.ItemClicked += MenuItem_Clicked;
		sourceFileDropDown.DropDownItems.AddRange(new ToolStripItem[2] { openSourceMenuItem, openSourceWithEncodingMenuItem });
		sourceFileDropDown.Name = StringTable.Get(1483918158);
		sourceFileDropDown.Size = new Size(69, 22);
		sourceFileDropDown.Text = StringTable.Get(1483899867);
		sourceFileDropDown.DropDownItemClicked += MenuItem_Clicked;
		openSourceMenuItem.Image = ImageResources.GetImage25();
		openSourceMenuItem.Name = StringTable.Get(1483899168);
		openSourceMenuItem.Size = new Size(201, 22);
		openSourceMenuItem.Text = StringTable.Get(1483899818);
		openSourceWithEncodingMenuItem.Image = ImageResources.GetImage47();
		openSourceWithEncodingMenuItem.Name = StringTable.Get(1483899197);
		openSourceWithEncodingMenuItem.Size = new Size(201, 22);
		openSourceWithEncodingMenuItem.Text = StringTable.Get(1483899787);
		pasteSourceButton.AutoToolTip = false;
		pasteSourceButton.Image = ImageResources.GetImage27();
		pasteSourceButton.ImageTransparentColor = Color.Magenta;
		pasteSourceButton.Name = StringTable.Get(1483928669);
		pasteSourceButton.Size = new Size(67, 22);
		pasteSourceButton.Text = StringTable.Get(1483899764);
		resultToolStrip.GripStyle = ToolStripGripStyle.Hidden;
		resultToolStrip.Items.AddRange(new ToolStripItem[5] { resultFileDropDown, this.variantKeysButton, copyResultButton, navigateBackButton, navigateForwardButton });
		resultToolStrip.Location = new Point(302, 0);
		resultToolStrip.Name = StringTable.Get(1483902310);
		resultToolStrip.Size = new Size(303, 25);
		resultToolStrip.TabIndex = 2;
		resultToolStrip.ItemClicked += MenuItem_Clicked;
		resultFileDropDown.DropDownItems.AddRange(new ToolStripItem[3] { openMarkedMenuItem, saveMarkedMenuItem, saveResultMenuItem });
		resultFileDropDown.Name = StringTable.Get(1483902327);
		resultFileDropDown.Size = new Size(69, 22);
		resultFileDropDown.Text = StringTable.Get(1483899715);
		resultFileDropDown.DropDownItemClicked += MenuItem_Clicked;
		openMarkedMenuItem.Image = ImageResources.GetImage25();
		openMarkedMenuItem.Name = StringTable.Get(1483899162);
		openMarkedMenuItem.Size = new Size(189, 22);
		openMarkedMenuItem.Text = StringTable.Get(1483899730);
		saveMarkedMenuItem.Image = ImageResources.GetImage38();
		saveMarkedMenuItem.Name = StringTable.Get(1483899636);
		saveMarkedMenuItem.Size = new Size(189, 22);
		saveMarkedMenuItem.Text = StringTable.Get(1483899699);
		saveResultMenuItem.Image = ImageResources.GetImage39();
		saveResultMenuItem.Name = StringTable.Get(1483899598);
		saveResultMenuItem.Size = new Size(189, 22);
		saveResultMenuItem.Text = StringTable.Get(1483899664);
		this.variantKeysButton.CheckOnClick = true;
		this.variantKeysButton.Image = ImageResources.GetImage30();
		this.variantKeysButton.ImageTransparentColor = Color.Magenta;
		this.variantKeysButton.Name = StringTable.Get(1483900159);
		this.variantKeysButton.Size = new Size(89, 22);
		this.variantKeysButton.Text = StringTable.Get(1483900108);
		this.variantKeysButton.ToolTipText = StringTable.Get(1483900071);
		copyResultButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		copyResultButton.Image = ImageResources.GetImage10();
		copyResultButton.ImageTransparentColor = Color.Magenta;
		copyResultButton.Name = StringTable.Get(1483901064);
		copyResultButton.Size = new Size(23, 22);
		copyResultButton.Text = StringTable.Get(1483900046);
		copyResultButton.ToolTipText = StringTable.Get(1483900057);
		navigateBackButton.Image = ImageResources.GetImage17();
		navigateBackButton.ImageTransparentColor = Color.Magenta;
		navigateBackButton.Name = StringTable.Get(1483917319);
		navigateBackButton.Size = new Size(69, 22);
		navigateBackButton.Text = StringTable.Get(1483900016);
		navigateBackButton.ToolTipText = StringTable.Get(1483899983);
		navigateForwardButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		navigateForwardButton.Image = ImageResources.GetImage18();
		navigateForwardButton.ImageTransparentColor = Color.Magenta;
		navigateForwardButton.Name = StringTable.Get(1483917811);
		navigateForwardButton.Size = new Size(23, 22);
		navigateForwardButton.Text = StringTable.Get(1483928872);
		navigateForwardButton.ToolTipText = StringTable.Get(1483899950);
		undoMenuItem.Image = ImageResources.GetImage52();
		undoMenuItem.Name = StringTable.Get(1483901053);
		undoMenuItem.ShortcutKeyDisplayString = StringTable.Get(1483899907);
		undoMenuItem.Size = new Size(207, 22);
		undoMenuItem.Text = StringTable.Get(1483899924);
		redoMenuItem.Image = ImageResources.GetImage34();
		redoMenuItem.Name = StringTable.Get(1483901012);
		redoMenuItem.ShortcutKeyDisplayString = StringTable.Get(1483900387);
		redoMenuItem.Size = new Size(207, 22);
		redoMenuItem.Text = StringTable.Get(1483901016);
		lookupMenuItem.Image = ImageResources.GetImage40();
		lookupMenuItem.Name = StringTable.Get(1483929414);
		lookupMenuItem.Size = new Size(207, 22);
		lookupMenuItem.Text = StringTable.Get(1483929425);
		copyMenuItem.Image = ImageResources.GetImage10();
		copyMenuItem.Name = StringTable.Get(1483917539);
		copyMenuItem.ShortcutKeyDisplayString = StringTable.Get(1483900404);
		copyMenuItem.Size = new Size(207, 22);
		copyMenuItem.Text = StringTable.Get(1483900409);
		editLeftMapMenuItem.Name = StringTable.Get(1483899608);
		editLeftMapMenuItem.Size = new Size(169, 22);
		editLeftMapMenuItem.Text = StringTable.Get(1483900380);
		editRightMapMenuItem.Name = StringTable.Get(1483899575);
		editRightMapMenuItem.Size = new Size(169, 22);
		editRightMapMenuItem.Text = StringTable.Get(1483900339);
		this.editorLayout.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
		this.editorLayout.ColumnCount = 2;
		this.editorLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
		this.editorLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
		this.editorLayout.Controls.Add(this.sourceEditor, 0, 1);
		this.editorLayout.Controls.Add(this.resultEditor, 1, 1);
		this.editorLayout.Controls.Add(sourceToolStrip, 0, 0);
		this.editorLayout.Controls.Add(resultToolStrip, 1, 0);
		this.editorLayout.Location = new Point(3, 3);
		this.editorLayout.Name = StringTable.Get(1483900310);
		this.editorLayout.RowCount = 2;
		this.editorLayout.RowStyles.Add(new RowStyle());
		this.editorLayout.RowStyles.Add(new RowStyle());
		this.editorLayout.Size = new Size(605, 251);
		this.editorLayout.TabIndex = 0;
		this.sourceEditor.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
		this.sourceEditor.ContextMenuStrip = this.editorContextMenu;
		this.sourceEditor.Location = new Point(3, 28);
		this.sourceEditor.Name = StringTable.Get(1483900263);
		this.sourceEditor.Size = new Size(296, 221);
		this.sourceEditor.Styles.BraceBad.Size = 9f;
		this.sourceEditor.Styles.BraceLight.Size = 9f;
		this.sourceEditor.Styles.ControlChar.Size = 9f;
		this.sourceEditor.Styles.Default.BackColor = SystemColors.Window;
		this.sourceEditor.Styles.Default.Size = 9f;
		this.sourceEditor.Styles.IndentGuide.Size = 9f;
		this.sourceEditor.Styles.LastPredefined.Size = 9f;
		this.sourceEditor.Styles.LineNumber.Size = 9f;
		this.sourceEditor.Styles.Max.Size = 9f;
		this.sourceEditor.TabIndex = 1;
		this.editorContextMenu.Items.AddRange(new ToolStripItem[4] { lookupMenuItem, copyMenuItem, undoMenuItem, redoMenuItem });
		this.editorContextMenu.Name = StringTable.Get(1483900279);
		this.editorContextMenu.Size = new Size(208, 92);
		this.editorContextMenu.ItemClicked += MenuItem_Clicked;
		this.editorContextMenu.Opening += EditorContextMenu_Opening;
		this.resultEditor.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
		this.resultEditor.ContextMenuStrip = this.editorContextMenu;
		this.resultEditor.Location = new Point(305, 28);
		this.resultEditor.Name = StringTable.Get(1483900226);
		this.resultEditor.Size = new Size(297, 221);
		this.resultEditor.Styles.BraceBad.Size = 9f;
		this.resultEditor.Styles.BraceLight.Size = 9f;
		this.resultEditor.Styles.ControlChar.Size = 9f;
		this.resultEditor.Styles.Default.BackColor = SystemColors.Window;
		this.resultEditor.Styles.Default.Size = 9f;
		this.resultEditor.Styles.IndentGuide.Size = 9f;
		this.resultEditor.Styles.LastPredefined.Size = 9f;
		this.resultEditor.Styles.LineNumber.Size = 9f;
		this.resultEditor.Styles.Max.Size = 9f;
		this.resultEditor.TabIndex = 3;
		this.resultEditor.KeyDown += this.ResultEditor_VariantKeyDown;
		this.directionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.directionComboBox.FormattingEnabled = true;
		this.directionComboBox.Items.AddRange(new object[3]
		{
			StringTable.Get(1483900243),
			StringTable.Get(1483900194),
			StringTable.Get(1483900211)
		});
		this.directionComboBox.Location = new Point(12, 32);
		this.directionComboBox.Name = StringTable.Get(1483900160);
		this.directionComboBox.Size = new Size(121, 20);
		this.directionComboBox.TabIndex = 1;
		this.extendedCharsCheckBox.AutoSize = true;
		this.extendedCharsCheckBox.Location = new Point(141, 14);
		this.extendedCharsCheckBox.Name = StringTable.Get(1483900646);
		this.extendedCharsCheckBox.Size = new Size(132, 16);
		this.extendedCharsCheckBox.TabIndex = 2;
		this.extendedCharsCheckBox.Text = StringTable.Get(1483900670);
		this.extendedCharsCheckBox.UseVisualStyleBackColor = true;
		this.compatibilityCheckBox.AutoSize = true;
		this.compatibilityCheckBox.Location = new Point(141, 36);
		this.compatibilityCheckBox.Name = StringTable.Get(1483900631);
		this.compatibilityCheckBox.Size = new Size(132, 16);
		this.compatibilityCheckBox.TabIndex = 3;
		this.compatibilityCheckBox.Text = StringTable.Get(1483900585);
		this.compatibilityCheckBox.UseVisualStyleBackColor = true;
		this.directionLabel.AutoSize = true;
		this.directionLabel.Location = new Point(10, 15);
		this.directionLabel.Name = StringTable.Get(1483927117);
		this.directionLabel.Size = new Size(77, 12);
		this.directionLabel.TabIndex = 0;
		this.directionLabel.Text = StringTable.Get(1483900558);
		this.tabControl.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
		this.tabControl.Controls.Add(this.convertTabPage);
		this.tabControl.Controls.Add(this.optionsTabPage);
		this.tabControl.Location = new Point(12, 58);
		this.tabControl.Name = StringTable.Get(1483925498);
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new Size(619, 324);
		this.tabControl.TabIndex = 6;
		this.convertTabPage.Controls.Add(this.replaceLabel);
		this.convertTabPage.Controls.Add(this.replaceComboBox);
		this.convertTabPage.Controls.Add(this.findComboBox);
		this.convertTabPage.Controls.Add(this.replaceButton);
		this.convertTabPage.Controls.Add(this.findButton);
		this.convertTabPage.Controls.Add(this.findLabel);
		this.convertTabPage.Controls.Add(this.editorLayout);
		this.convertTabPage.Location = new Point(4, 22);
		this.convertTabPage.Name = StringTable.Get(1483900573);
		this.convertTabPage.Padding = new Padding(3);
		this.convertTabPage.Size = new Size(611, 298);
		this.convertTabPage.TabIndex = 0;
		this.convertTabPage.Text = StringTable.Get(1483900520);
		this.convertTabPage.UseVisualStyleBackColor = true;
		this.replaceLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.replaceLabel.AutoSize = true;
		this.replaceLabel.Location = new Point(231, 263);
		this.replaceLabel.Name = StringTable.Get(1483927087);
		this.replaceLabel.Size = new Size(41, 12);
		this.replaceLabel.TabIndex = 6;
		this.replaceLabel.Text = StringTable.Get(1483900539);
		this.replaceComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.replaceComboBox.Location = new Point(278, 260);
		this.replaceComboBox.Name = StringTable.Get(1483900492);
		this.replaceComboBox.Size = new Size(171, 20);
		this.replaceComboBox.TabIndex = 5;
		this.findComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.findComboBox.Location = new Point(54, 260);
		this.findComboBox.Name = StringTable.Get(1483900454);
		this.findComboBox.Size = new Size(171, 20);
		this.findComboBox.TabIndex = 5;
		this.replaceButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.replaceButton.Image = ImageResources.GetImage37();
		this.replaceButton.Location = new Point(536, 258);
		this.replaceButton.Name = StringTable.Get(1483900467);
		this.replaceButton.Size = new Size(75, 23);
		this.replaceButton.TabIndex = 3;
		this.replaceButton.Text = StringTable.Get(1483900428);
		this.replaceButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.replaceButton.UseVisualStyleBackColor = true;
		this.replaceButton.Click += this.ReplaceButton_Click;
		this.findButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.findButton.Image = ImageResources.GetImage40();
		this.findButton.Location = new Point(455, 258);
		this.findButton.Name = StringTable.Get(1483915477);
		this.findButton.Size = new Size(75, 23);
		this.findButton.TabIndex = 3;
		this.findButton.Text = StringTable.Get(1483900443);
		this.findButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.findButton.UseVisualStyleBackColor = true;
		this.findButton.Click += FindButton_Click;
		this.findLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.findLabel.AutoSize = true;
		this.findLabel.Location = new Point(7, 263);
		this.findLabel.Name = StringTable.Get(1483927473);
		this.findLabel.Size = new Size(41, 12);
		this.findLabel.TabIndex = 1;
		this.findLabel.Text = StringTable.Get(1483900918);
		this.optionsTabPage.Controls.Add(this.protectGroupBox);
		this.optionsTabPage.Controls.Add(this.behaviourGroupBox);
		this.optionsTabPage.Controls.Add(this.highlightGroupBox);
		this.optionsTabPage.Location = new Point(4, 22);
		this.optionsTabPage.Name = StringTable.Get(1483900923);
		this.optionsTabPage.Size = new Size(611, 298);
		this.optionsTabPage.TabIndex = 1;
		this.optionsTabPage.Text = StringTable.Get(1483900886);
		this.optionsTabPage.UseVisualStyleBackColor = true;
		this.protectGroupBox.Controls.Add(this.protectEndTextBox);
		this.protectGroupBox.Controls.Add(this.protectEndLabel);
		this.protectGroupBox.Controls.Add(this.protectStartTextBox);
		this.protectGroupBox.Controls.Add(this.protectStartLabel);
		this.protectGroupBox.Controls.Add(this.protectCheckBox);
		this.protectGroupBox.Location = new Point(3, 130);
		this.protectGroupBox.Name = StringTable.Get(1483930544);
		this.protectGroupBox.Size = new Size(254, 107);
		this.protectGroupBox.TabIndex = 1;
		this.protectGroupBox.TabStop = false;
		this.protectGroupBox.Text = StringTable.Get(1483900889);
		this.protectEndTextBox.Enabled = false;
		this.protectEndTextBox.Location = new Point(95, 80);
		this.protectEndTextBox.MaxLength = 1;
		this.protectEndTextBox.Name = StringTable.Get(1483900860);
		this.protectEndTextBox.Size = new Size(28, 21);
		this.protectEndTextBox.TabIndex = 4;
		this.protectEndLabel.AutoSize = true;
		this.protectEndLabel.Location = new Point(24, 83);
		this.protectEndLabel.Name = StringTable.Get(1483926824);
		this.protectEndLabel.Size = new Size(65, 12);
		this.protectEndLabel.TabIndex = 3;
		this.protectEndLabel.Text = StringTable.Get(1483900816);
		this.protectStartTextBox.Enabled = false;
		this.protectStartTextBox.Location = new Point(95, 54);
		this.protectStartTextBox.MaxLength = 1;
		this.protectStartTextBox.Name = StringTable.Get(1483900769);
		this.protectStartTextBox.Size = new Size(28, 21);
		this.protectStartTextBox.TabIndex = 2;
		this.protectStartLabel.AutoSize = true;
		this.protectStartLabel.Location = new Point(24, 57);
		this.protectStartLabel.Name = StringTable.Get(1483927285);
		this.protectStartLabel.Size = new Size(65, 12);
		this.protectStartLabel.TabIndex = 1;
		this.protectStartLabel.Text = StringTable.Get(1483900739);
		this.protectCheckBox.AutoSize = true;
		this.protectCheckBox.CheckAlign = ContentAlignment.TopLeft;
		this.protectCheckBox.Location = new Point(6, 20);
		this.protectCheckBox.Name = StringTable.Get(1483900752);
		this.protectCheckBox.Size = new Size(252, 28);
		this.protectCheckBox.TabIndex = 0;
		this.protectCheckBox.Text = StringTable.Get(1483900723);
		this.protectCheckBox.UseVisualStyleBackColor = true;
		this.behaviourGroupBox.Controls.Add(this.clearBeforePasteCheckBox);
		this.behaviourGroupBox.Controls.Add(this.copyResultCheckBox);
		this.behaviourGroupBox.Controls.Add(this.syncScrollCheckBox);
		this.behaviourGroupBox.Controls.Add(this.lineNumbersCheckBox);
		this.behaviourGroupBox.Location = new Point(263, 130);
		this.behaviourGroupBox.Name = StringTable.Get(1483930865);
		this.behaviourGroupBox.Size = new Size(250, 107);
		this.behaviourGroupBox.TabIndex = 2;
		this.behaviourGroupBox.TabStop = false;
		this.behaviourGroupBox.Text = StringTable.Get(1483905266);
		this.clearBeforePasteCheckBox.AutoSize = true;
		this.clearBeforePasteCheckBox.Location = new Point(6, 20);
		this.clearBeforePasteCheckBox.Name = StringTable.Get(1483905221);
		this.clearBeforePasteCheckBox.Size = new Size(192, 16);
		this.clearBeforePasteCheckBox.TabIndex = 0;
		this.clearBeforePasteCheckBox.Text = StringTable.Get(1483905240);
		this.clearBeforePasteCheckBox.UseVisualStyleBackColor = true;
		this.copyResultCheckBox.AutoSize = true;
		this.copyResultCheckBox.Location = new Point(6, 42);
		this.copyResultCheckBox.Name = StringTable.Get(1483905159);
		this.copyResultCheckBox.Size = new Size(120, 16);
		this.copyResultCheckBox.TabIndex = 1;
		this.copyResultCheckBox.Text = StringTable.Get(1483905180);
		this.copyResultCheckBox.UseVisualStyleBackColor = true;
		this.syncScrollCheckBox.AutoSize = true;
		this.syncScrollCheckBox.Location = new Point(6, 64);
		this.syncScrollCheckBox.Name = StringTable.Get(1483905143);
		this.syncScrollCheckBox.Size = new Size(156, 16);
		this.syncScrollCheckBox.TabIndex = 2;
		this.syncScrollCheckBox.Text = StringTable.Get(1483905103);
		this.syncScrollCheckBox.UseVisualStyleBackColor = true;
		this.lineNumbersCheckBox.AutoSize = true;
		this.lineNumbersCheckBox.Location = new Point(6, 86);
		this.lineNumbersCheckBox.Name = StringTable.Get(1483905056);
		this.lineNumbersCheckBox.Size = new Size(120, 16);
		this.lineNumbersCheckBox.TabIndex = 3;
		this.lineNumbersCheckBox.Text = StringTable.Get(1483905081);
		this.lineNumbersCheckBox.UseVisualStyleBackColor = true;
		this.highlightGroupBox.Controls.Add(this.highlightCharsCheckBox);
		this.highlightGroupBox.Controls.Add(this.markAmbiguousCheckBox);
		this.highlightGroupBox.Controls.Add(this.secondCharsTextBox);
		this.highlightGroupBox.Controls.Add(this.markConvertedCheckBox);
		this.highlightGroupBox.Controls.Add(this.secondCharsLabel);
		this.highlightGroupBox.Controls.Add(this.firstCharsLabel);
		this.highlightGroupBox.Controls.Add(this.firstCharsTextBox);
		this.highlightGroupBox.Location = new Point(3, 3);
		this.highlightGroupBox.Name = StringTable.Get(1483931584);
		this.highlightGroupBox.Size = new Size(510, 121);
		this.highlightGroupBox.TabIndex = 0;
		this.highlightGroupBox.TabStop = false;
		this.highlightGroupBox.Text = StringTable.Get(1483905040);
		this.highlightCharsCheckBox.AutoSize = true;
		this.highlightCharsCheckBox.Location = new Point(6, 42);
		this.highlightCharsCheckBox.Name = StringTable.Get(1483905519);
		this.highlightCharsCheckBox.Size = new Size(84, 16);
		this.highlightCharsCheckBox.TabIndex = 2;
		this.highlightCharsCheckBox.Text = StringTable.Get(1483905473);
		this.highlightCharsCheckBox.UseVisualStyleBackColor = true;
		this.markAmbiguousCheckBox.AutoSize = true;
		this.markAmbiguousCheckBox.Location = new Point(6, 20);
		this.markAmbiguousCheckBox.Name = StringTable.Get(1483905502);
		this.markAmbiguousCheckBox.Size = new Size(168, 16);
		this.markAmbiguousCheckBox.TabIndex = 0;
		this.markAmbiguousCheckBox.Text = StringTable.Get(1483905456);
		this.markAmbiguousCheckBox.UseVisualStyleBackColor = true;
		this.secondCharsTextBox.Enabled = false;
		this.secondCharsTextBox.Location = new Point(129, 90);
		this.secondCharsTextBox.Name = StringTable.Get(1483905427);
		this.secondCharsTextBox.Size = new Size(363, 21);
		this.secondCharsTextBox.TabIndex = 6;
		this.markConvertedCheckBox.AutoSize = true;
		this.markConvertedCheckBox.Location = new Point(260, 20);
		this.markConvertedCheckBox.Name = StringTable.Get(1483905396);
		this.markConvertedCheckBox.Size = new Size(96, 16);
		this.markConvertedCheckBox.TabIndex = 1;
		this.markConvertedCheckBox.Text = StringTable.Get(1483905352);
		this.markConvertedCheckBox.UseVisualStyleBackColor = true;
		this.secondCharsLabel.AutoSize = true;
		this.secondCharsLabel.Location = new Point(22, 93);
		this.secondCharsLabel.Name = StringTable.Get(1483927243);
		this.secondCharsLabel.Size = new Size(101, 12);
		this.secondCharsLabel.TabIndex = 5;
		this.secondCharsLabel.Text = StringTable.Get(1483905319);
		this.firstCharsLabel.AutoSize = true;
		this.firstCharsLabel.Location = new Point(22, 66);
		this.firstCharsLabel.Name = StringTable.Get(1483927201);
		this.firstCharsLabel.Size = new Size(101, 12);
		this.firstCharsLabel.TabIndex = 3;
		this.firstCharsLabel.Text = StringTable.Get(1483905342);
		this.firstCharsTextBox.Enabled = false;
		this.firstCharsTextBox.Location = new Point(129, 63);
		this.firstCharsTextBox.Name = StringTable.Get(1483905289);
		this.firstCharsTextBox.Size = new Size(363, 21);
		this.firstCharsTextBox.TabIndex = 4;
		this.customMapsButton.Location = new Point(297, 30);
		this.customMapsButton.Name = StringTable.Get(1483905770);
		this.customMapsButton.Size = new Size(122, 23);
		this.customMapsButton.TabIndex = 5;
		this.customMapsButton.Text = StringTable.Get(1483905739);
		this.customMapsButton.UseVisualStyleBackColor = true;
		this.customMapsCheckBox.AutoSize = true;
		this.customMapsCheckBox.Location = new Point(279, 14);
		this.customMapsCheckBox.Name = StringTable.Get(1483905698);
		this.customMapsCheckBox.Size = new Size(186, 16);
		this.customMapsCheckBox.TabIndex = 4;
		this.customMapsCheckBox.Text = StringTable.Get(1483905668);
		this.customMapsCheckBox.UseVisualStyleBackColor = true;
		this.convertButton.Image = ImageResources.GetImage49();
		this.convertButton.Location = new Point(471, 10);
		this.convertButton.Name = StringTable.Get(1483905635);
		this.convertButton.Size = new Size(75, 23);
		this.convertButton.TabIndex = 7;
		this.convertButton.Text = StringTable.Get(1483905660);
		this.convertButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.convertButton.UseVisualStyleBackColor = true;
		this.convertButton.Click += ConvertButton_Click;
		this.openFileDialog.DefaultExt = StringTable.Get(1483905611);
		this.openFileDialog.Filter = StringTable.Get(1483915300);
		this.openFileDialog.Title = StringTable.Get(1483905617);
		this.saveFileDialog.DefaultExt = StringTable.Get(1483905611);
		this.saveFileDialog.Filter = StringTable.Get(1483915300);
		this.saveFileDialog.Title = StringTable.Get(1483905580);
		this.candidatesMenu.Name = StringTable.Get(1483905595);
		this.candidatesMenu.Size = new Size(61, 4);
		this.candidatesMenu.ItemClicked += CandidatesMenu_ItemClicked;
		this.customMapsMenu.Items.AddRange(new ToolStripItem[2] { editLeftMapMenuItem, editRightMapMenuItem });
		this.customMapsMenu.Name = StringTable.Get(1483905559);
		this.customMapsMenu.Size = new Size(170, 48);
		this.customMapsMenu.ItemClicked += MenuItem_Clicked;
		AutoScaleDimensions = new SizeF(6f, 12f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(643, 394);
		base.Controls.Add(this.customMapsButton);
		base.Controls.Add(this.customMapsCheckBox);
		base.Controls.Add(this.directionLabel);
		base.Controls.Add(this.convertButton);
		base.Controls.Add(this.directionComboBox);
		base.Controls.Add(this.tabControl);
		base.Controls.Add(this.extendedCharsCheckBox);
		base.Controls.Add(this.compatibilityCheckBox);
		base.Name = StringTable.Get(1483906026);
		base.SizeGripStyle = SizeGripStyle.Show;
		base.Text = StringTable.Get(1483905985);
		base.Load += DualEditorForm_Load;
		sourceToolStrip.ResumeLayout(false);
		sourceToolStrip.PerformLayout();
		resultToolStrip.ResumeLayout(false);
		resultToolStrip.PerformLayout();
		this.editorLayout.ResumeLayout(false);
		this.editorLayout.PerformLayout();
		((ISupportInitialize)this.sourceEditor).EndInit();
		this.editorContextMenu.ResumeLayout(false);
		((ISupportInitialize)this.resultEditor).EndInit();
		this.tabControl.ResumeLayout(false);
		this.convertTabPage.ResumeLayout(false);
		this.convertTabPage.PerformLayout();
		this.optionsTabPage.ResumeLayout(false);
		this.protectGroupBox.ResumeLayout(false);
		this.protectGroupBox.PerformLayout();
		this.behaviourGroupBox.ResumeLayout(false);
		this.behaviourGroupBox.PerformLayout();
		this.highlightGroupBox.ResumeLayout(false);
		this.highlightGroupBox.PerformLayout();
		this.customMapsMenu.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	private void VariantKeysButton_CheckedChanged(object sender, EventArgs e)
	{
		settings.VariantKeys(variantKeysButton.Checked);
	}

	private void CopyResultCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.CopyResult(copyResultCheckBox.Checked);
	}

	private void SourceEditor_GotFocus(object sender, EventArgs e)
	{
		activeEditor = sourceEditor;
	}

	private static void SourceEditor_DragEnter(object sender, DragEventArgs e)
	{
		if (e.Data.GetDataPresent(DataFormats.Text))
		{
			// Key state bit 8 is Ctrl, so dragging text with Ctrl copies it and dragging without
			// Ctrl moves it; dropped files are copied.
			e.Effect = (((e.KeyState & 8) != 0) ? DragDropEffects.Copy : DragDropEffects.Move);
		}
		else
		{
			e.Effect = (e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None);
		}
	}

	/// <summary>
	/// Only the first dropped file is read. The system default encoding is used unless a byte order
	/// mark says otherwise, and any error is shown in a message box.
	/// </summary>
	private void SourceEditor_DragDrop(object sender, DragEventArgs e)
	{
		if (!e.Data.GetDataPresent(DataFormats.FileDrop))
		{
			return;
		}
		try
		{
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			using (StreamReader streamReader = new StreamReader(files[0], Encoding.Default, detectEncodingFromByteOrderMarks: true))
			{
				sourceEditor.Text = streamReader.ReadToEnd();
				EditorCommands.OnTextLoaded(sourceEditor);
			}
			e.Effect = DragDropEffects.None;
		}
		catch (Exception ex)
		{
			MessageBoxHelper.ShowError(ex.Message);
		}
	}

	private void ResultEditor_GotFocus(object sender, EventArgs e)
	{
		activeEditor = resultEditor;
	}

	/// <summary>
	/// The result editor accepts dragged text but refuses files.
	/// </summary>
	private static void ResultEditor_DragEnter(object sender, DragEventArgs e)
	{
		if (e.Data.GetDataPresent(DataFormats.Text))
		{
			e.Effect = (((e.KeyState & 8) != 0) ? DragDropEffects.Copy : DragDropEffects.Move);
		}
		else
		{
			e.Effect = DragDropEffects.None;
		}
	}

	/// <summary>
	/// Lists every variant of the character at the clicked position in the candidates menu, which
	/// opens just below that line.
	/// </summary>
	private void ResultEditor_HotspotReleaseClick(object sender, HotspotClickEventArgs e)
	{
		int position = e.Position;
		Line line = resultEditor.Lines.FromPosition(position);
		int column = resultEditor.GetColumn(position);
		int[] variants = this.GetVariants(CharCodes.FirstCodePoint(resultEditor.GetRange(position, resultEditor.TextLength).Text));
		MessageBoxHelper.ClearItems(candidatesMenu.Items);
		foreach (int utf32 in variants)
		{
			candidatesMenu.Items.Add(char.ConvertFromUtf32(utf32));
		}
		candidatesMenu.Show(resultEditor, resultEditor.PointXFromPosition(position), resultEditor.PointYFromPosition(position) + line.Height);
	}

	private void SyncScrollCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		bool enabled = syncScrollCheckBox.Checked;
		settings.SyncScroll(enabled);
		// Enabling the timer here starts a tick. When Tag is not the source editor, the tick
		// treats the result editor as the source.
		syncTimer.Enabled = enabled;
	}

	/// <summary>
	/// Tag picks which editor leads; one tick syncs once and stops, ending the debounce.
	/// </summary>
	private void SyncTimer_Tick(object sender, EventArgs e)
	{
		Scintilla source;
		Scintilla target;
		if (syncTimer.Tag == sourceEditor)
		{
			source = sourceEditor;
			target = resultEditor;
		}
		else
		{
			target = sourceEditor;
			source = resultEditor;
		}
		SyncFirstLine(source, target);
		syncTimer.Stop();
	}

	private void SourceEditor_Scroll(object sender, ScrollEventArgs e)
	{
		SyncFirstLine(sourceEditor, resultEditor);
	}

	private void SourceEditor_KeyDown(object sender, KeyEventArgs e)
	{
		SyncFirstLine(sourceEditor, resultEditor);
	}

	private void SourceEditor_KeyUp(object sender, KeyEventArgs e)
	{
		SyncFirstLine(sourceEditor, resultEditor);
	}

	private void SourceEditor_TextChanged(object sender, EventArgs e)
	{
		SyncFirstLine(sourceEditor, resultEditor);
	}

	private void ResultEditor_Scroll(object sender, ScrollEventArgs e)
	{
		SyncFirstLine(resultEditor, sourceEditor);
	}

	private void ResultEditor_KeyDown(object sender, KeyEventArgs e)
	{
		SyncFirstLine(resultEditor, sourceEditor);
	}

	private void ResultEditor_KeyUp(object sender, KeyEventArgs e)
	{
		SyncFirstLine(resultEditor, sourceEditor);
	}

	private void ResultEditor_TextChanged(object sender, EventArgs e)
	{
		SyncFirstLine(resultEditor, sourceEditor);
	}

	private void Form_ResizeEnd(object sender, EventArgs e)
	{
		resizing = false;
	}

	private void Form_ResizeBegin(object sender, EventArgs e)
	{
		resizing = true;
	}

	private void Form_Resize(object sender, EventArgs e)
	{
		// Keeps both editors the same width, since only the source editor stretches with the
		// layout.
		resultEditor.Width = sourceEditor.Width;
	}

	private void CompatibilityCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.Compatibility(compatibilityCheckBox.Checked);
	}

	private void ClearBeforePasteCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.ClearBeforePaste(clearBeforePasteCheckBox.Checked);
	}

	private void FirstCharsTextBox_TextChanged(object sender, EventArgs e)
	{
		settings.HighlightTraditional(firstCharsTextBox.Text);
	}

	private void SecondCharsTextBox_TextChanged(object sender, EventArgs e)
	{
		settings.HighlightSimplified(secondCharsTextBox.Text);
	}

	private void CustomMapsButton_Click(object sender, EventArgs e)
	{
		customMapsMenu.Show(customMapsButton, 0, customMapsButton.Height);
	}

	private void ProtectCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.Protect(protectCheckBox.Checked);
		// The marker boxes can be edited only while protection is on.
		protectStartTextBox.Enabled = (protectEndTextBox.Enabled = settings.Protect());
	}

	private void CustomMapsCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		bool enabled = customMapsCheckBox.Checked;
		settings.CustomMaps(enabled);
		customMapsButton.Enabled = enabled;
		// Changing the option reloads both map files straight away.
		this.LoadCustomMaps();
	}

	private void MarkConvertedCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.MarkConverted(markConvertedCheckBox.Checked);
	}

	private void HighlightCharsCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.Highlight(highlightCharsCheckBox.Checked);
		firstCharsTextBox.Enabled = (secondCharsTextBox.Enabled = settings.Highlight());
	}

	private void MarkAmbiguousCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.MarkAmbiguous(markAmbiguousCheckBox.Checked);
	}

	private void CompatibilityCheckBox_Changed(object sender, EventArgs e)
	{
		settings.Compatibility(compatibilityCheckBox.Checked);
	}

	private void ProtectStartTextBox_TextChanged(object sender, EventArgs e)
	{
		string text = protectStartTextBox.Text;
		// Only the first character is stored; an empty box stores 0, which the load handler shows
		// as empty.
		settings.ProtectStart((text.Length > 0) ? text[0] : '\0');
	}

	private void ProtectEndTextBox_TextChanged(object sender, EventArgs e)
	{
		string text = protectEndTextBox.Text;
		settings.ProtectEnd((text.Length > 0) ? text[0] : '\0');
	}

	/// <summary>
	/// The list is rebuilt on each drop-down from the find text's character combinations. It is
	/// filled only when there are fewer than 32, and the search text itself is left out.
	/// </summary>
	private void ReplaceComboBox_DropDown(object sender, EventArgs e)
	{
		replaceComboBox.Items.Clear();
		if (findComboBox.Text.Length == 0)
		{
			return;
		}
		int[] codePoints = CharCodes.ToCodePoints(findComboBox.Text);
		IWordSource source = (settings.ExtendedChars() ? extendedWordSource : UnihanBlocks.UnifiedCjk);
		int combinations = ResourceLoader.CountCombinations(source, codePoints);
		if (combinations < 32)
		{
			ComboBox.ObjectCollection items = replaceComboBox.Items;
			string[] candidates = ResourceLoader.GetCombinations(source, codePoints);
			items.AddRange(Array.FindAll(candidates, IsNotSearchText));
		}
	}

	private void FindComboBox_GotFocus(object sender, EventArgs e)
	{
		// While the find box has focus Enter runs a search; otherwise Enter converts.
		base.AcceptButton = findButton;
	}

	private void FindComboBox_LostFocus(object sender, EventArgs e)
	{
		base.AcceptButton = convertButton;
	}

	private void DirectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		settings.Direction(directionComboBox.SelectedIndex);
	}

	private void LineNumbersCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.LineNumbers(lineNumbersCheckBox.Checked);
		EditorCommands.SetNumberMarginWidth(sourceEditor, settings.LineNumbers() ? 40 : 0);
		EditorCommands.SetNumberMarginWidth(resultEditor, settings.LineNumbers() ? 40 : 0);
	}

	private void ExtendedCharsCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		settings.ExtendedChars(extendedCharsCheckBox.Checked);
	}

	private void Form_Invalidated(object sender, InvalidateEventArgs e)
	{
		sourceEditor.Font = MessageBoxHelper.ScaleFont(sourceEditor.Font, this.GetHost().GetDisplayOptions().GetFontSize());
		// Styles 11 to 13 take the new result font so marked characters scale with the rest.
		resultEditor.Styles[13].Font = (resultEditor.Styles[12].Font = (resultEditor.Styles[11].Font = (resultEditor.Font = MessageBoxHelper.ScaleFont(resultEditor.Font, this.GetHost().GetDisplayOptions().GetFontSize()))));
	}

	private bool IsNotSearchText(string candidate)
	{
		return candidate != findComboBox.Text;
	}

	/// <summary>
	/// Word source made of the core ideograph blocks from UnihanBlocks; Covers returns true when
	/// any block contains the code point.
	/// </summary>
	private sealed class DefaultWordSet : IWordSource
	{
		private UnicodeRange[] blocks = UnihanBlocks.GetCoreBlocks();

		/// <summary>
		/// 判断码点是否在基本的汉字区块中。
		/// </summary>
		public bool Covers(int code)
		{
			foreach (UnicodeRange block in blocks)
			{
				if (block.Covers(code))
				{
					return true;
				}
			}
			return false;
		}
	}
}
