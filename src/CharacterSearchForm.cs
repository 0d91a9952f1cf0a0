/*
 * A Windows Forms dialog that finds characters by pronunciation: the user picks consonants,
 * vowels, tones and Unihan blocks, or types a reading, and the form lists every matching character
 * in a grouped, sortable result view. _Load fills the pickers from the LookupSource and loads the
 * reading-to-character map. Selection, check and text events all lead to _QueryVoice, which builds
 * a SearchCriteria from the controls and hands SearchResult items to the view. The shared series
 * flag mutes the check handlers while code changes many checks at once. The order combo swaps the
 * group key, group label and comparer, then rebuilds the view.
 */
using static Dict;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

partial class CharacterSearchForm : FormBase {
	#region Private 變數
	private IContainer components = null;
	/// <summary>
	/// Keys are reading indices passed to reader.ReadingAt, and each value lists the character
	/// codes with that reading. _Load fills it from the syllable file.
	/// </summary>
	private Dictionary<int, int[]> mappings;
	/// <summary>
	/// While true, _CheckedChanged and _ListChecked return at once, and _ChangeText skips the
	/// delayed text search. It is set around bulk changes so that cascading events don't each start
	/// a query.
	/// </summary>
	private bool series;
	private LookupSource reader;
	private GlyphBinder glyphBinder;
	private Label label1;
	private Label label2;
	private Label label3;
	private Button button1;
	private ListBox vowelListBox;
	private ListBox consonantListBox;
	private ResultListView res;
	private Label label4;
	private TextBox txtCat;
	private Label label5;
	private Label label6;
	private TextBox txtTotal;
	private ListView lsvSer;
	private ColumnHeader columnHeader1;
	private CheckBox chkSerAll;
	private ListView toneListView;
	private ColumnHeader columnHeader2;
	private CheckBox allTonesCheckBox;
	private Button btnOK;
	private CheckBox chkSyn;
	private CheckBox chkXrf;
	private TabControl tbcRes;
	private TabPage tabPage1;
	private ToolStrip toolStrip1;
	private ToolStripLabel tslblOrder;
	private ToolStripComboBox cmbOrder;
	private ToolStripDropDownButton tsddMore;
	private ContextMenuStrip cxmlstMore;
	private ToolStripDropDownButton tsddLang;
	#endregion


	/// <summary>
	/// reader supplies the consonants, vowels, tones, readings and settings that _Load and the
	/// query methods rely on.
	/// </summary>
	public CharacterSearchForm(LookupSource reader) {
		InitializeComponent();
		this.reader = reader;
	}

	#region Dispose
	protected override void Dispose(bool disposing) {
		if (disposing)
			if (components != null)
				components.Dispose();
		base.Dispose(disposing);
	}
	#endregion

	#region Private Method
	private void InitializeComponent() {
		components = new Container();
		label1 = new Label();
		label2 = new Label();
		label3 = new Label();
		vowelListBox = new ListBox();
		consonantListBox = new ListBox();
		res = new ResultListView();
		columnHeader1 = new ColumnHeader();
		label4 = new Label();
		txtCat = new TextBox();
		label5 = new Label();
		label6 = new Label();
		txtTotal = new TextBox();
		lsvSer = new ListView();
		chkSerAll = new CheckBox();
		toneListView = new ListView();
		columnHeader2 = new ColumnHeader();
		allTonesCheckBox = new CheckBox();
		chkXrf = new CheckBox();
		chkSyn = new CheckBox();
		tbcRes = new TabControl();
		tabPage1 = new TabPage();
		toolStrip1 = new ToolStrip();
		tslblOrder = new ToolStripLabel();
		cmbOrder = new ToolStripComboBox();
		tsddMore = new ToolStripDropDownButton();
		cxmlstMore = new ContextMenuStrip(components);
		tsddLang = new ToolStripDropDownButton();
		button1 = new Button();
		btnOK = new Button();
		((ISupportInitialize)(res)).BeginInit();
		tbcRes.SuspendLayout();
		tabPage1.SuspendLayout();
		toolStrip1.SuspendLayout();
		SuspendLayout();
		// 
		// label1
		// 
		label1.AutoSize = true;
		label1.Location = new Point(10, 33);
		label1.Name = "label1";
		label1.Size = new Size(41, 12);
		label1.TabIndex = 2;
		label1.Text = "起始至:";
		// 
		// label2
		// 
		label2.AutoSize = true;
		label2.Location = new Point(102, 33);
		label2.Name = "label2";
		label2.Size = new Size(41, 12);
		label2.TabIndex = 4;
		label2.Text = "結束於:";
		// 
		// label3
		// 
		label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		label3.AutoSize = true;
		label3.Location = new Point(10, 161);
		label3.Name = "label3";
		label3.Size = new Size(41, 12);
		label3.TabIndex = 6;
		label3.Text = "音標:";
		// 
		// vowelListBox
		// 
		vowelListBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
					| AnchorStyles.Left)));
		vowelListBox.FormattingEnabled = true;
		vowelListBox.IntegralHeight = false;
		vowelListBox.ItemHeight = 12;
		vowelListBox.Location = new Point(104, 56);
		vowelListBox.Name = "lsbnTo";
		vowelListBox.SelectionMode = SelectionMode.MultiExtended;
		vowelListBox.Size = new Size(86, 98);
		vowelListBox.TabIndex = 5;
		vowelListBox.MouseDoubleClick += new MouseEventHandler(_ToggleLocator);
		// 
		// consonantListBox
		// 
		consonantListBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
					| AnchorStyles.Left)));
		consonantListBox.FormattingEnabled = true;
		consonantListBox.IntegralHeight = false;
		consonantListBox.ItemHeight = 12;
		consonantListBox.Location = new Point(12, 56);
		consonantListBox.Name = "lsbnFrom";
		consonantListBox.SelectionMode = SelectionMode.MultiExtended;
		consonantListBox.Size = new Size(86, 98);
		consonantListBox.TabIndex = 3;
		consonantListBox.MouseDoubleClick += new MouseEventHandler(_ToggleLocator);
		// 
		// res
		// 
		res.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
					| AnchorStyles.Left)
					| AnchorStyles.Right)));
		res.SetLabelWrap(false);
		res.HeaderStyle = ColumnHeaderStyle.None;
		res.Location = new Point(0, 31);
		res.Name = "res";
		res.OwnerDraw = true;
		res.Size = new Size(427, 292);
		res.TabIndex = 16;
		res.TileSize = new Size(64, 64);
		res.UseCompatibleStateImageBehavior = false;
		res.SetView(View.Tile);
		// 
		// label4
		// 
		label4.AutoSize = true;
		label4.Location = new Point(10, 9);
		label4.Name = "label4";
		label4.Size = new Size(41, 12);
		label4.TabIndex = 0;
		label4.Text = "語詞:";
		// 
		// txtCat
		// 
		txtCat.Location = new Point(55, 6);
		txtCat.Name = "txtCat";
		txtCat.Size = new Size(59, 21);
		txtCat.TabIndex = 1;
		// 
		// label5
		// 
		label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		label5.AutoSize = true;
		label5.Location = new Point(10, 271);
		label5.Name = "label5";
		label5.Size = new Size(41, 12);
		label5.TabIndex = 11;
		label5.Text = "型別:";
		// 
		// label6
		// 
		label6.AutoSize = true;
		label6.Location = new Point(525, 9);
		label6.Name = "label6";
		label6.Size = new Size(41, 12);
		label6.TabIndex = 17;
		label6.Text = "共計:";
		// 
		// txtTotal
		// 
		txtTotal.Location = new Point(572, 6);
		txtTotal.Name = "txtTotal";
		txtTotal.ReadOnly = true;
		txtTotal.Size = new Size(59, 21);
		txtTotal.TabIndex = 18;
		// 
		// lsvSer
		// 
		lsvSer.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
		lsvSer.CheckBoxes = true;
		lsvSer.Columns.AddRange(new ColumnHeader[] {
																			columnHeader1});
		lsvSer.Location = new Point(12, 286);
		lsvSer.Name = "lsvSer";
		lsvSer.ShowGroups = false;
		lsvSer.Size = new Size(178, 96);
		lsvSer.TabIndex = 12;
		lsvSer.UseCompatibleStateImageBehavior = false;
		lsvSer.View = View.List;
		lsvSer.ItemChecked += new ItemCheckedEventHandler(_ListChecked);
		// 
		// columnHeader1
		// 
		columnHeader1.Width = 100;
		// 
		// chkSerAll
		// 
		chkSerAll.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
		chkSerAll.AutoSize = true;
		chkSerAll.Location = new Point(142, 270);
		chkSerAll.Name = "chkSerAll";
		chkSerAll.Size = new Size(48, 16);
		chkSerAll.TabIndex = 13;
		chkSerAll.Text = "全選";
		chkSerAll.UseVisualStyleBackColor = true;
		chkSerAll.CheckedChanged += new EventHandler(_CheckedChanged);
		// 
		// toneListView
		// 
		toneListView.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
		toneListView.CheckBoxes = true;
		toneListView.Columns.AddRange(new ColumnHeader[] {
																			columnHeader2});
		toneListView.Location = new Point(12, 176);
		toneListView.Name = "lsvBlk";
		toneListView.ShowGroups = false;
		toneListView.Size = new Size(178, 73);
		toneListView.TabIndex = 7;
		toneListView.UseCompatibleStateImageBehavior = false;
		toneListView.View = View.List;
		toneListView.ItemChecked += new ItemCheckedEventHandler(_ListChecked);
		// 
		// allTonesCheckBox
		// 
		allTonesCheckBox.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
		allTonesCheckBox.AutoSize = true;
		allTonesCheckBox.Location = new Point(142, 157);
		allTonesCheckBox.Name = "chkBlkAll";
		allTonesCheckBox.Size = new Size(48, 16);
		allTonesCheckBox.TabIndex = 8;
		allTonesCheckBox.Text = "全選";
		allTonesCheckBox.UseVisualStyleBackColor = true;
		allTonesCheckBox.CheckedChanged += new EventHandler(_CheckedChanged);
		// 
		// chkXrf
		// 
		chkXrf.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
		chkXrf.AutoSize = true;
		chkXrf.Location = new Point(12, 251);
		chkXrf.Name = "chkXrf";
		chkXrf.Size = new Size(48, 16);
		chkXrf.TabIndex = 9;
		chkXrf.Text = "參見";
		chkXrf.UseVisualStyleBackColor = true;
		// 
		// chkSyn
		// 
		chkSyn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
		chkSyn.AutoSize = true;
		chkSyn.Location = new Point(66, 251);
		chkSyn.Name = "chkSyn";
		chkSyn.Size = new Size(48, 16);
		chkSyn.TabIndex = 10;
		chkSyn.Text = "同音";
		chkSyn.UseVisualStyleBackColor = true;
		// 
		// tbcRes
		// 
		tbcRes.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
					| AnchorStyles.Left)
					| AnchorStyles.Right)));
		tbcRes.Controls.Add(tabPage1);
		tbcRes.Location = new Point(196, 33);
		tbcRes.Name = "tbcRes";
		tbcRes.SelectedIndex = 0;
		tbcRes.Size = new Size(435, 349);
		tbcRes.TabIndex = 19;
		// 
		// tabPage1
		// 
		tabPage1.Controls.Add(toolStrip1);
		tabPage1.Controls.Add(res);
		tabPage1.Location = new Point(4, 22);
		tabPage1.Name = "tabPage1";
		tabPage1.Padding = new Padding(3);
		tabPage1.Size = new Size(427, 323);
		tabPage1.TabIndex = 0;
		tabPage1.Text = "查詢結果";
		tabPage1.UseVisualStyleBackColor = true;
		// 
		// toolStrip1
		// 
		toolStrip1.Items.AddRange(new ToolStripItem[] {
																				tslblOrder,
																				cmbOrder,
																				tsddMore,
																				tsddLang});
		toolStrip1.Location = new Point(3, 3);
		toolStrip1.Name = "toolStrip1";
		toolStrip1.Size = new Size(421, 25);
		toolStrip1.TabIndex = 17;
		toolStrip1.Text = "toolStrip1";
		// 
		// tslblOrder
		// 
		tslblOrder.Name = "tslblOrder";
		tslblOrder.Size = new Size(67, 22);
		tslblOrder.Text = "　排序方式：";
		// 
		// cmbOrder
		// 
		cmbOrder.DropDownStyle = ComboBoxStyle.DropDownList;
		cmbOrder.Items.AddRange(new object[] {
																						"音讀次序",
																						"聲調、音讀次序",
																						"韻母、聲調、音讀次序",
																						"用字筆畫與音讀次序",
																						"用字創建編碼與音讀次序"});
		cmbOrder.Name = "cmbOrder";
		cmbOrder.Size = new Size(121, 25);
		cmbOrder.SelectedIndexChanged += new EventHandler(_OrderChanged);
		// 
		// tsddMore
		// 
		tsddMore.DropDown = cxmlstMore;
		tsddMore.Image = ImageResources.GetImage21();
		tsddMore.ImageTransparentColor = Color.Magenta;
		tsddMore.Name = "tsddMore";
		tsddMore.Size = new Size(84, 22);
		tsddMore.Text = "額外訊息";
		// 
		// cxmlstMore
		// 
		cxmlstMore.Name = "cxmlstMore";
		cxmlstMore.OwnerItem = tsddMore;
		cxmlstMore.Size = new Size(61, 4);
		// 
		// tsddLang
		// 
		tsddLang.Image = ImageResources.GetImage16();
		tsddLang.ImageTransparentColor = Color.Magenta;
		tsddLang.Name = "tsddLang";
		tsddLang.Size = new Size(60, 22);
		tsddLang.Text = "語言";
		// 
		// button1
		// 
		button1.Image = ImageResources.GetImage40();
		button1.Location = new Point(196, 4);
		button1.Name = "button1";
		button1.Size = new Size(75, 23);
		button1.TabIndex = 14;
		button1.Text = "查詢";
		button1.TextImageRelation = TextImageRelation.ImageBeforeText;
		button1.UseVisualStyleBackColor = true;
		button1.Click += new EventHandler(_QueryVoice_Click);
		// 
		// btnOK
		// 
		btnOK.Image = ImageResources.GetImage10();
		btnOK.Location = new Point(277, 4);
		btnOK.Name = "btnOK";
		btnOK.Size = new Size(75, 23);
		btnOK.TabIndex = 15;
		btnOK.Text = "下一個";
		btnOK.TextImageRelation = TextImageRelation.ImageBeforeText;
		btnOK.UseVisualStyleBackColor = true;
		// 
		// frmDictQuery
		// 
		AcceptButton = button1;
		AutoScaleDimensions = new SizeF(6F, 12F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(643, 394);
		Controls.Add(tbcRes);
		Controls.Add(chkSyn);
		Controls.Add(chkXrf);
		Controls.Add(allTonesCheckBox);
		Controls.Add(chkSerAll);
		Controls.Add(btnOK);
		Controls.Add(toneListView);
		Controls.Add(lsvSer);
		Controls.Add(label5);
		Controls.Add(txtCat);
		Controls.Add(label6);
		Controls.Add(label4);
		Controls.Add(txtTotal);
		Controls.Add(consonantListBox);
		Controls.Add(vowelListBox);
		Controls.Add(label3);
		Controls.Add(label2);
		Controls.Add(button1);
		Controls.Add(label1);
		Name = "frmDictQuery";
		Text = "quiz";
		Load += new EventHandler(_Load);
		((System.ComponentModel.ISupportInitialize)(res)).EndInit();
		tbcRes.ResumeLayout(false);
		tabPage1.ResumeLayout(false);
		tabPage1.PerformLayout();
		toolStrip1.ResumeLayout(false);
		toolStrip1.PerformLayout();
		ResumeLayout(false);
		PerformLayout();

	}

	/// <summary>
	/// Mirrors a typed reading in the pickers, then runs one query. It returns without changes if
	/// the reading doesn't parse or lacks a consonant or vowel.
	/// </summary>
	internal void SelectCharacter(string voice) {
		if (string.IsNullOrEmpty(voice))
			return;
		voice = voice.Trim();
		char lastChar = voice[voice.Length - 1];
		// A trailing tone character is stripped before parsing. Without one, lastChar becomes the
		// '-' marker that selects every tone.
		if (reader.IsTone(lastChar))
			voice = voice.Substring(0, voice.Length - 1);
		else
			lastChar = '-';
		AliasEntry v = reader.ParseReading(voice);
		if (v.GetSyllable() == -1 || v.GetConsonant().Length == 0 || v.GetVowel().Length == 0)
			return;
		// Holds off the per-item check handlers so that changing the pickers and tones yields only
		// the single _QueryVoice call below.
		series = true;
		consonantListBox.ClearSelected();
		vowelListBox.ClearSelected();
		consonantListBox.SelectedItem = v.GetConsonant();
		vowelListBox.SelectedItem = v.GetVowel();
		if (lastChar == '-') { // 連選所有聲調
			foreach (ListViewItem item in toneListView.Items)
				item.Checked = true;
			allTonesCheckBox.CheckState = CheckState.Checked;
		}
		else { // 特定一個聲調
			// The tone character's code minus '1' gives the item index, so '3' gives 2 and checks
			// only the third tone item.
			int tone = (int)lastChar - '1';
			foreach (ListViewItem item in toneListView.Items)
				item.Checked = item.Index == tone;
			allTonesCheckBox.CheckState = CheckState.Indeterminate;
		}
		_QueryVoice();
		series = false;
	}
	/// <summary>
	/// Steps run in a fixed order: the tone items must exist before _SetTones, and the change
	/// handlers are attached only after the defaults are set. series stays true throughout so that
	/// filling the lists starts no queries.
	/// </summary>
	private void _Load(object sender, EventArgs e) {
		series = true; // 仍需禁用狀態索引的自動連選
		// 初始化元件
		glyphBinder = new GlyphBinder(res, tsddLang, tsddMore);
		glyphBinder.Attach(txtTotal);
		// 創建區塊清單
		foreach (string name in UnihanBlocks.GetMainBlockNames()) {
			ListViewItem item = new ListViewItem(name);
			item.Checked = true;
			lsvSer.Items.Add(item);
		}
		// 訂定標題
		Text = reader.GetTitle();
		// 初始大小位置
		ControlBinder.AssignForm(this, reader.GetFormSettings());
		// 初始化輸出
		try {
			// If the file can't be loaded, a warning is shown and the form is closed, and mappings
			// stays null.
			mappings = ResourceLoader.LoadPairMap(reader.GetSyllableFile());
		}
		catch (Exception ex) {
			MessageBoxHelper.ShowWarning(ex.Message);
			MessageBoxHelper.CloseForm(this);
		}
		// 初始化子音、母音標籤
		consonantListBox.Items.Add(StringTable.GetString(1483923007));
		consonantListBox.Items.AddRange(reader.GetConsonants());
		vowelListBox.Items.Add(StringTable.GetString(1483923007));
		vowelListBox.Items.AddRange(reader.GetVowels());
		// 顯示聲調標籤
		foreach (string t in reader.GetTones()) {
			ListViewItem item = new ListViewItem(t);
			item.Checked = true;
			toneListView.Items.Add(item);
		}
		allTonesCheckBox.Checked = true;
		// 預設選取項目
		consonantListBox.SelectedIndex = vowelListBox.SelectedIndex = 0;
		_SetTones();
		chkSerAll.Checked = true;
		// 訂定核取框預設值
		chkXrf.Checked = chkSyn.Checked = true;
		// 初始化事件
		vowelListBox.SelectedIndexChanged += new EventHandler(_SetTones);
		consonantListBox.SelectedIndexChanged += new EventHandler(_ChangeText);
		vowelListBox.SelectedIndexChanged += new EventHandler(_ChangeText);
		chkXrf.CheckedChanged += new EventHandler(_ChangeText);
		chkSyn.CheckedChanged += new EventHandler(_ChangeText);
		txtCat.TextChanged += new EventHandler(_ChangeText);
		// 啟動查詢
		res.ItemActivate += new EventHandler(_DisplayChar);
		// 預設排序
		res.SetComparer(new ByConsonantComparer());
		res.SetContext(GetHost());
		// Setting the index fires _OrderChanged, which installs the grouping and comparer for the
		// first order after the context is set.
		cmbOrder.SelectedIndex = 0;
		// 設置按鍵
		btnOK.Click += new EventHandler(_SpecifyNext);
		// 設置下拉選單
		cxmlstMore.ShowImageMargin = false;
		cxmlstMore.ShowCheckMargin = true;
		series = false;
	}
	/// <summary>
	/// When txtCat has focus and instant search is on, a 600 ms timer delays the search. When it
	/// fires, SelectCharacter runs only if the text still equals the Tag saved at start, so a burst
	/// of typing queries only the final text. Otherwise the text is rebuilt from the pickers, and
	/// with instant search a failed query clears the results and the total.
	/// </summary>
	private void _ChangeText(object sender, System.EventArgs e) {
		RadioButton rb = sender as RadioButton;
		// An event from a radio button that just became unchecked is ignored.
		if (rb != null && !rb.Checked)
			return;
		if (txtCat.Focused) { // 如果焦點在文字方塊中，略為延遲查詢，以免匹配上左下依序出現
			if (!series && txtCat.Text.Trim().Length > 0 && GetHost().GetOptions().IsInstantSearch()) {
				System.Windows.Forms.Timer tTimer = new System.Windows.Forms.Timer();
				tTimer.Interval = 600;
				tTimer.Tag = txtCat.Text; // 儲存目前的搜尋字詞
				tTimer.Tick += (EventHandler)delegate {
					((System.Windows.Forms.Timer)tTimer).Stop();
					if (txtCat.Text == (string)tTimer.Tag) // 如果延遲時，保持內容不變再查詢
						SelectCharacter(txtCat.Text);
				};
				tTimer.Start();
				return;
			}
		}
		else {
			_ChangeText();
		}
		if (!GetHost().GetOptions().IsInstantSearch())
			return;
		if (!_QueryVoice()) {
			res.ClearItems();
			txtTotal.Text = string.Empty;
		}
	}
	private SearchCriteria _QueryCondition() {
		ListView.CheckedListViewItemCollection checkedBlocks = lsvSer.CheckedItems;
		UnihanBlock[] blocks = new UnihanBlock[checkedBlocks.Count];
		for (int i = 0; i < blocks.Length; i++)
			blocks[i] = UnihanBlocks.ParseBlock(checkedBlocks[i].Text);
		// The mode is 0 when both boxes or neither are checked, 1 when only chkXrf is checked, and
		// 2 when only chkSyn is. _QueryVoice passes it to ResourceLoader.IsExcluded as a ByteMode.
		return new SearchCriteria(this._ToIndices(consonantListBox.SelectedIndices), this._ToIndices(vowelListBox.SelectedIndices), _IndicesOf(), (byte)(chkXrf.Checked && chkSyn.Checked ? 0 : (chkXrf.Checked ? 1 : (chkSyn.Checked ? 2 : 0))), blocks);
	}
	/// <summary>
	/// SelectedIndices comes in ascending order, so a selected placeholder shows up at position 0.
	/// In that case, or with nothing selected, the result is null. Otherwise each index is shifted
	/// down by one to skip the placeholder, so list rows 2 and 5 become 1 and 4.
	/// </summary>
	private int[] _ToIndices(ListBox.SelectedIndexCollection oldIndices) {
		int[] newIndices = new int[oldIndices.Count];
		oldIndices.CopyTo(newIndices, 0);
		if (newIndices.Length == 0 || newIndices[0] == 0)
			newIndices = null;
		else {
			for (int i = newIndices.Length - 1; i >= 0; i--)
				--newIndices[i];
		}
		return newIndices;
	}
	/// <summary>
	/// The reading text is built only when each list's first selected row is neither the
	/// placeholder nor the last row. In any other case txtCat is cleared.
	/// </summary>
	private void _ChangeText() {
		string bpmf;
		if (consonantListBox.SelectedIndex < 1 || consonantListBox.SelectedIndex == consonantListBox.Items.Count - 1
			|| vowelListBox.SelectedIndex < 1 || vowelListBox.SelectedIndex == vowelListBox.Items.Count - 1)
			bpmf = string.Empty;
		else
			bpmf = consonantListBox.Text + vowelListBox.Text;
		txtCat.Text = bpmf;
		txtTotal.Text = string.Empty;
	}
	/// <summary>
	/// Scans every key in mappings. For each reading that matches, it keeps the character codes
	/// that pass the exclusion check for the mode and lie in a checked block. A character reached
	/// through two matching readings yields two results. It returns false only when the criteria
	/// are invalid.
	/// </summary>
	private bool _QueryVoice() {
		SearchCriteria s = _QueryCondition();
		if (!s.IsValid()) {
			txtTotal.Text = string.Empty;
			return false;
		}
		List<SearchResult> results = new List<SearchResult>();
		foreach (int key in this.mappings.Keys) {
			if (s.Matches(reader.ReadingAt(key))) {
				foreach (int hz in this.mappings[key]) {
					if (!ResourceLoader.IsExcluded(hz, (ByteMode)s.GetMode()) && Array.IndexOf(s.GetBlocks(), UnihanBlocks.GetBlock(hz)) != -1) {
						results.Add(new SearchResult(hz, reader.ReadingAt(key)));
					}
				}
			}
		}
		res.SetItems(results);
		// The total is read back from the view after SetItems, not from results.
		txtTotal.Text = res.GetItems().Count.ToString();
		return true;
	}

	private void _SetTones(object sender, System.EventArgs e) {
		_SetTones();
	}
	/// <summary>
	/// Each case sets three things on the view: how a group is labeled, which key groups an item,
	/// and how items sort. Any index outside 0 to 4, such as -1, returns without a rebuild.
	/// </summary>
	private void _OrderChanged(object sender, System.EventArgs e) {
		CharacterColumnHeader o = res.GetColumnHeader();
		switch (cmbOrder.SelectedIndex) {
			case 0:
				o.SetGroupNameProvider(new ListItemHandler(_FormatBlock));
				ItemBinder<DataItem> db = new ItemBinder<DataItem>(o);
				db.SetKeySelector(new ItemBinder<DataItem>.KeySelector(_BlockOf));
				res.SetComparer(new ByConsonantComparer());
				break;
			case 1:
				o.SetGroupNameProvider(new ListItemHandler(_FormatConsonant));
				ItemBinder<SearchResult> gb = new ItemBinder<SearchResult>(o);
				gb.SetKeySelector(new ItemBinder<SearchResult>.KeySelector(_ConsonantOf));
				res.SetComparer(new ByEntryThenValueComparer());
				break;
			case 2:
				o.SetGroupNameProvider(new ListItemHandler(_FormatVowel));
				gb = new ItemBinder<SearchResult>(o);
				gb.SetKeySelector(new ItemBinder<SearchResult>.KeySelector(_VowelOf));
				res.SetComparer(new ByToneComparer());
				break;
			case 3:
				o.SetGroupNameProvider(new ListItemHandler(_FormatText));
				gb = new ItemBinder<SearchResult>(o);
				gb.SetKeySelector(new ItemBinder<SearchResult>.KeySelector(_ToneAndSpellingOf));
				res.SetComparer(new ByEntryThenValueComparer());
				break;
			case 4:
				o.SetGroupNameProvider(new ListItemHandler(_FormatStrokeCount));
				gb = new ItemBinder<SearchResult>(o);
				gb.SetKeySelector(new ItemBinder<SearchResult>.KeySelector(_StrokeCountOf));
				res.SetComparer(new ResultListView.CodeComparer());
				break;
			default:
				return;
		}
		res.Rebuild();
	}
	/// <summary>
	/// Relabels each tone item for the selected vowel. Where the reader gives no name for that
	/// tone, the default name from GetTones is shown in gray text. The loop assumes the list holds
	/// as many items as GetTones returns, as _Load sets up.
	/// </summary>
	private void _SetTones() {
		string v = vowelListBox.Text;
		ListView.ListViewItemCollection toneSel = toneListView.Items;
		string[] preserveToneName = reader.GetTones();
		for (int i = 0; i < toneSel.Count; i++) {
			string tone = v.Length == 0 ? null : reader.GetToneName(v, i);
			string name = tone ?? preserveToneName[i];
			ListViewItem item = toneSel[i];
			if (name != item.Text)
				item.Text = name;
			Color color = tone != null ? SystemColors.WindowText : SystemColors.GrayText;
			if (item.ForeColor != color)
				item.ForeColor = color;
		}
	}
	private void _QueryVoice_Click(object sender, System.EventArgs e) {
		if (!_QueryVoice())
			MessageBox.Show("音標輸入有誤。");
	}
	/// <summary>
	/// Checked tone items with empty text are left out, so only named tones take part in the
	/// search.
	/// </summary>
	private int[] _IndicesOf() {
		ListView.CheckedListViewItemCollection checkedTones = toneListView.CheckedItems;
		List<int> rval = new List<int>(checkedTones.Count);
		for (int i = 0; i < checkedTones.Count; i++) {
			if (checkedTones[i].Text != string.Empty)
				rval.Add(checkedTones[i].Index);
		}
		return rval.ToArray();
	}
	/// <summary>
	/// Opens the activated result's character code in the viewer.
	/// </summary>
	private void _DisplayChar(object sender, System.EventArgs e) => (GetViewer() as CharacterViewer).ShowCharacter(((DataItem)res.GetModelObject(res.FocusedItem.Index)).GetCode(), false);
	#endregion

	#region 覆寫視窗控制項
	/// <summary>
	/// A double-click in either phonetic list acts like pressing the query button.
	/// </summary>
	private void _ToggleLocator(object sender, MouseEventArgs e) => button1.PerformClick();
	/// <summary>
	/// Pushes the select-all state onto every item in the matching list. series stops each item's
	/// ItemChecked from re-entering _ListChecked, so at most one query runs.
	/// </summary>
	private void _CheckedChanged(object sender, EventArgs e) {
		if (series)
			return;
		series = true;
		CheckBox allBox = sender as CheckBox;
		ListView list = allBox == chkSerAll ? lsvSer : toneListView;
		foreach (ListViewItem item in list.Items)
			item.Checked = allBox.Checked;
		if (GetHost().GetOptions().IsInstantSearch())
			_QueryVoice();
		series = false;
	}
	/// <summary>
	/// Sets the select-all box from the item counts: all checked gives Checked, none gives
	/// Unchecked, and otherwise Indeterminate, e.g. 2 of 5 tones. series keeps the CheckState
	/// change from running _CheckedChanged's loop over the items.
	/// </summary>
	private void _ListChecked(object sender, ItemCheckedEventArgs e) {
		if (series)
			return;
		series = true;
		ListView list = sender as ListView;
		CheckBox allBox = list == lsvSer ? chkSerAll : allTonesCheckBox;
		int checkTotal = list.CheckedItems.Count;
		if (checkTotal == list.Items.Count)
			allBox.CheckState = CheckState.Checked;
		else if (checkTotal == 0)
			allBox.CheckState = CheckState.Unchecked;
		else
			allBox.CheckState = CheckState.Indeterminate;
		if (GetHost().GetOptions().IsInstantSearch())
			_QueryVoice();
		series = false;
	}
	protected override void OnFocusContent() => res.FocusContent();
	#endregion

	private void _SpecifyNext(object sender, System.EventArgs e) => res.Next();

	#region 排序
	private static string _FormatBlock(object item) => UnihanBlocks.GetBlockName((UnihanBlock)item);
	private static object _BlockOf(DataItem item) => UnihanBlocks.GetBlock(item.GetCode());
	/// <summary>
	/// Index 63 is labeled ".Other". Every other index is looked up directly in the reader's
	/// consonant list.
	/// </summary>
	private string _FormatConsonant(object item) {
		byte index = (byte)item;
		if (index == 63)
			return ".Other";
		return reader.GetConsonants()[index];
	}
	private static object _ConsonantOf(SearchResult item) => item.GetAlias().GetConsonantIndex();
	private string _FormatVowel(object item) {
		byte index = (byte)item;
		if (index == 63)
			return ".Other";
		return reader.GetVowels()[index];
	}
	private static object _VowelOf(SearchResult item) => item.GetAlias().GetVowelIndex();
	private static string _FormatText(object item) => item as string;
	/// <summary>
	/// The group key joins the one-based tone number and the spelling, so tone index 0 gives "1筆,"
	/// followed by the spelling.
	/// </summary>
	private static object _ToneAndSpellingOf(SearchResult item) => (item.GetAlias().GetToneIndex() + 1) + "筆," + item.GetAlias().GetSpelling();
	private static string _FormatStrokeCount(object item) {
		// A stroke count of 0 is shown as "?筆".
		if ((byte)item != 0)
			return (byte)item + "筆";
		return "?筆";
	}
	private static object _StrokeCountOf(SearchResult item) => ResourceLoader.GetStrokeCount(item.GetCode());
	#endregion

	#region 內部型別
	private sealed partial class SearchCriteria {
		private int[] consonants;
		private int[] vowels;
		private int[] tones;
		private byte mode;
		private UnihanBlock[] blocks;
		/// <summary>
		/// The consonant and vowel arrays come from _ToIndices and are null when the placeholder is
		/// selected or nothing is.
		/// </summary>
		public SearchCriteria(int[] consonants, int[] vowels, int[] tones, byte mode, UnihanBlock[] blocks) {
			SetConsonants(consonants);
			SetVowels(vowels);
			SetTones(tones);
			SetMode(mode);
			SetBlocks(blocks);
		}
	}

	private sealed partial class SearchResult : DataItem {
		private int code;
		private AliasEntry alias;
		/// <summary>
		/// Pairs a character code with the reading it matched, so one character can appear once for
		/// each matching reading.
		/// </summary>
		public SearchResult(int code, AliasEntry alias) {
			SetCode(code);
			SetAlias(alias);
		}
	}

	private sealed class ByEntryThenValueComparer : IComparer<ListEntry> {
		/// <summary>
		/// Orders by the readings' own comparison and breaks ties by ResultListView.CharacterOrder
		/// on the character codes.
		/// </summary>
		public int Compare(ListEntry x, ListEntry y) {
			AliasEntry ax = (x.GetData() as SearchResult).GetAlias();
			AliasEntry ay = (y.GetData() as SearchResult).GetAlias();
			int result = ax.CompareTo(ay);
			if (result == 0)
				return ResultListView.CharacterOrder.Compare((x.GetData() as SearchResult).GetCode(), (y.GetData() as SearchResult).GetCode());
			return result;
		}
	}

	private sealed class ByToneComparer : IComparer<ListEntry> {
		/// <summary>
		/// Orders by tone, then vowel, then consonant index, and finally by character order.
		/// </summary>
		public int Compare(ListEntry x, ListEntry y) {
			AliasEntry ax = (x.GetData() as SearchResult).GetAlias();
			AliasEntry ay = (y.GetData() as SearchResult).GetAlias();
			byte tone = ax.GetToneIndex();
			int result = tone.CompareTo(ay.GetToneIndex());
			if (result == 0) {
				result = ax.GetVowelIndex().CompareTo(ay.GetVowelIndex());
				if (result == 0) {
					result = ax.GetConsonantIndex().CompareTo(ay.GetConsonantIndex());
					if (result == 0)
						return ResultListView.CharacterOrder.Compare((x.GetData() as SearchResult).GetCode(), (y.GetData() as SearchResult).GetCode());
				}
			}
			return result;
		}
	}

	private sealed class ByConsonantComparer : IComparer<ListEntry> {
		/// <summary>
		/// Orders by consonant, then vowel, then tone index, and finally by character order.
		/// </summary>
		public int Compare(ListEntry x, ListEntry y) {
			AliasEntry ax = (x.GetData() as SearchResult).GetAlias();
			AliasEntry ay = (y.GetData() as SearchResult).GetAlias();
			byte consonant = ax.GetConsonantIndex();
			int result = consonant.CompareTo(ay.GetConsonantIndex());
			if (result == 0) {
				result = ax.GetVowelIndex().CompareTo(ay.GetVowelIndex());
				if (result == 0) {
					result = ax.GetToneIndex().CompareTo(ay.GetToneIndex());
					if (result == 0)
						return ResultListView.CharacterOrder.Compare((x.GetData() as SearchResult).GetCode(), (y.GetData() as SearchResult).GetCode());
				}
			}
			return result;
		}
	}
	#endregion

}
