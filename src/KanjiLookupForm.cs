/*
 * Windows Forms dialog that finds characters containing the components typed into the query box.
 * On load it reads a component map and variant groups (plus an optional user index) and fills a
 * candidate list of components with scores. BuildQuery turns the typed text into counted entries
 * with scope and block filters. Search looks each entry up, optionally widened by variants and
 * similar characters, grows each set with ExpandComponents, intersects the sets and filters the
 * survivors into the result list. The shared flag mutes the change handlers while the form or its
 * block checkboxes are updated programmatically.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed partial class KanjiLookupForm : FormBase
{
	private IContainer components;
	private ResultListView listView1;
	private Label label1;
	private TextBox textBox1;
	private Button button1;
	private Button button2;
	private Label label2;
	private CheckBox checkBox1;
	private CheckBox checkBox2;
	private QueryComboBox comboBox1;
	private CheckBox checkBox3;
	private CheckBox checkBox4;
	private CheckBox checkBox5;
	private TabControl tabControl1;
	private TabPage tabPage1;
	private ToolStrip toolStrip1;
	private ToolStripLabel toolStripLabel1;
	private ToolStripComboBox toolStripComboBox1;
	private ToolStripDropDownButton toolStripButton1;
	private ContextMenuStrip contextMenuStrip1;
	private TabPage tabPage2;
	private ResultListView listView2;
	private Label label3;
	private ImageList imageList1;
	private ToolStrip toolStrip2;
	private ToolStripLabel toolStripLabel2;
	private ToolStripComboBox toolStripComboBox2;
	private ToolStripButton toolStripButton3;
	private CheckBox checkBox6;
	private CheckBox checkBox7;
	private CheckBox checkBox8;
	private ListView listView3;
	private ColumnHeader columnHeader1;
	private Label label4;
	private ToolStripDropDownButton toolStripButton2;
	/// <summary>
	/// Re-entrancy guard: while true, options_Changed, blockList_ItemChecked and
	/// selectAllCheckBox_CheckedChanged return at once, so programmatic check changes neither
	/// recurse nor start searches.
	/// </summary>
	private bool flag;
	private UserSettings settings;
	private GlyphBinder glyphBinder;
	/// <summary>
	/// Maps an entry key (CodePointEntry.GetKey) to the codes listed under it; used for both the
	/// first lookup and the recursive expansion.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, int[]> componentMap;
	/// <summary>
	/// Inverse of variantGroups: group number to the codes in that group, rebuilt by LoadVariants.
	/// </summary>
	private Dictionary<int, List<int>> groupMembers;
	/// <summary>
	/// Code to the variant group numbers it belongs to; user-index groups are appended after the
	/// built-in ones.
	/// </summary>
	private Dictionary<int, int[]> variantGroups;
	/// <summary>
	/// Codes for which the similar-character lookup in Search is skipped; only the keys matter, the
	/// byte values are all 0.
	/// </summary>
	private Dictionary<int, byte> excludedChars;
	private byte[] data;

	public KanjiLookupForm()
	{
		this.InitializeComponent();
		ControlBinder.SetIcon(this, ImageResources.GetImage6());
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Designer-style layout. button1 is the AcceptButton, so Enter runs a search; button2's Click
	/// handler is attached in KanjiLookupForm_Load instead of here.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(KanjiLookupForm));
		this.listView1 = new ResultListView();
		this.label1 = new Label();
		this.textBox1 = new TextBox();
		this.button1 = new Button();
		this.button2 = new Button();
		this.label2 = new Label();
		this.checkBox1 = new CheckBox();
		this.checkBox2 = new CheckBox();
		this.comboBox1 = new QueryComboBox();
		this.checkBox3 = new CheckBox();
		this.checkBox4 = new CheckBox();
		this.checkBox5 = new CheckBox();
		this.tabControl1 = new TabControl();
		this.tabPage1 = new TabPage();
		this.toolStrip1 = new ToolStrip();
		this.toolStripLabel1 = new ToolStripLabel();
		this.toolStripComboBox1 = new ToolStripComboBox();
		this.toolStripButton1 = new ToolStripDropDownButton();
		this.contextMenuStrip1 = new ContextMenuStrip(this.components);
		this.tabPage2 = new TabPage();
		this.toolStrip2 = new ToolStrip();
		this.toolStripLabel2 = new ToolStripLabel();
		this.toolStripComboBox2 = new ToolStripComboBox();
		this.toolStripButton3 = new ToolStripButton();
		this.label3 = new Label();
		this.listView2 = new ResultListView();
		this.imageList1 = new ImageList(this.components);
		this.checkBox6 = new CheckBox();
		this.checkBox7 = new CheckBox();
		this.checkBox8 = new CheckBox();
		this.listView3 = new ListView();
		this.columnHeader1 = new ColumnHeader();
		this.label4 = new Label();
		this.toolStripButton2 = new ToolStripDropDownButton();
		((ISupportInitialize)this.listView1).BeginInit();
		this.tabControl1.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.toolStrip1.SuspendLayout();
		this.tabPage2.SuspendLayout();
		this.toolStrip2.SuspendLayout();
		((ISupportInitialize)this.listView2).BeginInit();
		base.SuspendLayout();
		this.listView1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		this.listView1.SetShowGroups(false);
		this.listView1.Location = new Point(0, 31);
		this.listView1.Name = StringTable.GetString(1483919117);
		this.listView1.OwnerDraw = true;
		this.listView1.Size = new Size(427, 293);
		this.listView1.TabIndex = 0;
		this.listView1.TileSize = new Size(64, 64);
		this.listView1.UseCompatibleStateImageBehavior = false;
		this.listView1.SetView(View.Tile);
		this.label1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.label1.AutoSize = true;
		this.label1.Location = new Point(525, 9);
		this.label1.Name = StringTable.GetString(1483927243);
		this.label1.Size = new Size(41, 12);
		this.label1.TabIndex = 9;
		this.label1.Text = StringTable.GetString(1483928285);
		this.textBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		this.textBox1.Location = new Point(572, 6);
		this.textBox1.Name = StringTable.GetString(1483922933);
		this.textBox1.ReadOnly = true;
		this.textBox1.Size = new Size(59, 21);
		this.textBox1.TabIndex = 9;
		this.button1.Image = ImageResources.GetImage40();
		this.button1.Location = new Point(196, 4);
		this.button1.Name = StringTable.GetString(1483915477);
		this.button1.Size = new Size(75, 23);
		this.button1.TabIndex = 7;
		this.button1.Text = StringTable.GetString(1483923068);
		this.button1.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.button1.UseVisualStyleBackColor = true;
		this.button1.Click += new EventHandler(this.searchButton_Click);
		this.button2.Image = ImageResources.GetImage10();
		this.button2.Location = new Point(277, 4);
		this.button2.Name = StringTable.GetString(1483923011);
		this.button2.Size = new Size(75, 23);
		this.button2.TabIndex = 8;
		this.button2.Text = StringTable.GetString(1483929491);
		this.button2.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.button2.UseVisualStyleBackColor = true;
		this.label2.AutoSize = true;
		this.label2.Location = new Point(10, 17);
		this.label2.Name = StringTable.GetString(1483927473);
		this.label2.Size = new Size(65, 12);
		this.label2.TabIndex = 0;
		this.label2.Text = StringTable.GetString(1483902118);
		this.checkBox1.AutoSize = true;
		this.checkBox1.Location = new Point(12, 104);
		this.checkBox1.Name = StringTable.GetString(1483902135);
		this.checkBox1.Size = new Size(108, 16);
		this.checkBox1.TabIndex = 3;
		this.checkBox1.Text = StringTable.GetString(1483902093);
		this.checkBox1.UseVisualStyleBackColor = true;
		this.checkBox1.CheckedChanged += new EventHandler(this.options_Changed);
		this.checkBox2.AutoSize = true;
		this.checkBox2.Location = new Point(12, 126);
		this.checkBox2.Name = StringTable.GetString(1483902054);
		this.checkBox2.Size = new Size(96, 16);
		this.checkBox2.TabIndex = 4;
		this.checkBox2.Text = StringTable.GetString(1483902078);
		this.checkBox2.UseVisualStyleBackColor = true;
		this.checkBox2.CheckedChanged += new EventHandler(this.options_Changed);
		this.comboBox1.FormattingEnabled = true;
		this.comboBox1.Location = new Point(12, 32);
		this.comboBox1.Name = StringTable.GetString(1483902029);
		this.comboBox1.Size = new Size(178, 20);
		this.comboBox1.TabIndex = 1;
		this.comboBox1.TextChanged += new EventHandler(this.options_Changed);
		this.checkBox3.AutoSize = true;
		this.checkBox3.Location = new Point(12, 82);
		this.checkBox3.Name = StringTable.GetString(1483902041);
		this.checkBox3.Size = new Size(156, 16);
		this.checkBox3.TabIndex = 2;
		this.checkBox3.Text = StringTable.GetString(1483902002);
		this.checkBox3.UseVisualStyleBackColor = true;
		this.checkBox4.AutoSize = true;
		this.checkBox4.Location = new Point(12, 170);
		this.checkBox4.Name = StringTable.GetString(1483901975);
		this.checkBox4.Size = new Size(78, 16);
		this.checkBox4.TabIndex = 6;
		this.checkBox4.Text = StringTable.GetString(1483902460);
		this.checkBox4.UseVisualStyleBackColor = true;
		this.checkBox4.CheckedChanged += new EventHandler(this.options_Changed);
		this.checkBox5.AutoSize = true;
		this.checkBox5.Location = new Point(12, 148);
		this.checkBox5.Name = StringTable.GetString(1483902413);
		this.checkBox5.Size = new Size(108, 16);
		this.checkBox5.TabIndex = 5;
		this.checkBox5.Text = StringTable.GetString(1483902381);
		this.checkBox5.UseVisualStyleBackColor = true;
		this.checkBox5.CheckedChanged += new EventHandler(this.options_Changed);
		this.tabControl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		this.tabControl1.Controls.Add(this.tabPage1);
		this.tabControl1.Controls.Add(this.tabPage2);
		this.tabControl1.Location = new Point(196, 33);
		this.tabControl1.Name = StringTable.GetString(1483922811);
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new Size(435, 349);
		this.tabControl1.TabIndex = 20;
		this.tabPage1.Controls.Add(this.toolStrip1);
		this.tabPage1.Controls.Add(this.listView1);
		this.tabPage1.Location = new Point(4, 22);
		this.tabPage1.Name = StringTable.GetString(1483922761);
		this.tabPage1.Padding = new Padding(3);
		this.tabPage1.Size = new Size(427, 323);
		this.tabPage1.TabIndex = 0;
		this.tabPage1.Text = StringTable.GetString(1483922776);
		this.tabPage1.UseVisualStyleBackColor = true;
		ToolStripItemCollection items = this.toolStrip1.Items;
		ToolStripItem[] toolStripItems = new ToolStripItem[4];
		toolStripItems[0] = this.toolStripLabel1;
		toolStripItems[1] = this.toolStripComboBox1;
		toolStripItems[2] = this.toolStripButton1;
		toolStripItems[3] = this.toolStripButton2;
		items.AddRange(toolStripItems);
		this.toolStrip1.Location = new Point(3, 3);
		this.toolStrip1.Name = StringTable.GetString(1483925339);
		this.toolStrip1.Size = new Size(421, 25);
		this.toolStrip1.TabIndex = 17;
		this.toolStrip1.Text = StringTable.GetString(1483925339);
		this.toolStripLabel1.Name = StringTable.GetString(1483918158);
		this.toolStripLabel1.Size = new Size(67, 22);
		this.toolStripLabel1.Text = StringTable.GetString(1483922735);
		this.toolStripComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
		ComboBox.ObjectCollection sortItems = this.toolStripComboBox1.Items;
		object[] sortNames = new object[2];
		sortNames[0] = StringTable.GetString(1483922748);
		sortNames[1] = StringTable.GetString(1483923178);
		sortItems.AddRange(sortNames);
		this.toolStripComboBox1.Name = StringTable.GetString(1483923199);
		this.toolStripComboBox1.Size = new Size(121, 25);
		this.toolStripButton1.DropDown = this.contextMenuStrip1;
		this.toolStripButton1.Image = ImageResources.GetImage21();
		this.toolStripButton1.ImageTransparentColor = Color.Magenta;
		this.toolStripButton1.Name = StringTable.GetString(1483923145);
		this.toolStripButton1.Size = new Size(84, 22);
		this.toolStripButton1.Text = StringTable.GetString(1483923116);
		this.contextMenuStrip1.Name = StringTable.GetString(1483923135);
		this.contextMenuStrip1.OwnerItem = this.toolStripButton1;
		this.contextMenuStrip1.Size = new Size(61, 4);
		this.tabPage2.Controls.Add(this.toolStrip2);
		this.tabPage2.Controls.Add(this.label3);
		this.tabPage2.Controls.Add(this.listView2);
		this.tabPage2.Location = new Point(4, 22);
		this.tabPage2.Name = StringTable.GetString(1483902342);
		this.tabPage2.Padding = new Padding(3);
		this.tabPage2.Size = new Size(427, 323);
		this.tabPage2.TabIndex = 1;
		this.tabPage2.Text = StringTable.GetString(1483902345);
		this.tabPage2.UseVisualStyleBackColor = true;
		ToolStripItemCollection items3 = this.toolStrip2.Items;
		ToolStripItem[] toolStripItems2 = new ToolStripItem[3];
		toolStripItems2[0] = this.toolStripLabel2;
		toolStripItems2[1] = this.toolStripComboBox2;
		toolStripItems2[2] = this.toolStripButton3;
		items3.AddRange(toolStripItems2);
		this.toolStrip2.Location = new Point(3, 3);
		this.toolStrip2.Name = StringTable.GetString(1483902310);
		this.toolStrip2.Size = new Size(421, 25);
		this.toolStrip2.TabIndex = 18;
		this.toolStrip2.Text = StringTable.GetString(1483902310);
		this.toolStripLabel2.Name = StringTable.GetString(1483902327);
		this.toolStripLabel2.Size = new Size(67, 22);
		this.toolStripLabel2.Text = StringTable.GetString(1483922735);
		this.toolStripComboBox2.DropDownStyle = ComboBoxStyle.DropDownList;
		ComboBox.ObjectCollection sortItems2 = this.toolStripComboBox2.Items;
		object[] sortNames2 = new object[3];
		sortNames2[0] = StringTable.GetString(1483922748);
		sortNames2[1] = StringTable.GetString(1483923178);
		sortNames2[2] = StringTable.GetString(1483902273);
		sortItems2.AddRange(sortNames2);
		this.toolStripComboBox2.Name = StringTable.GetString(1483902298);
		this.toolStripComboBox2.Size = new Size(121, 25);
		this.toolStripButton3.Image = ImageResources.GetImage25();
		this.toolStripButton3.ImageTransparentColor = Color.Magenta;
		this.toolStripButton3.Name = StringTable.GetString(1483902257);
		this.toolStripButton3.Size = new Size(91, 22);
		this.toolStripButton3.Text = StringTable.GetString(1483902227);
		this.toolStripButton3.Visible = false;
		this.label3.AutoSize = true;
		this.label3.Location = new Point(3, 31);
		this.label3.Name = StringTable.GetString(1483927087);
		this.label3.Size = new Size(233, 12);
		this.label3.TabIndex = 2;
		this.label3.Text = StringTable.GetString(1483902698);
		this.listView2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		this.listView2.SetShowGroups(false);
		this.listView2.Location = new Point(0, 46);
		this.listView2.Name = StringTable.GetString(1483902687);
		this.listView2.OwnerDraw = true;
		this.listView2.Size = new Size(427, 278);
		this.listView2.TabIndex = 1;
		this.listView2.TileSize = new Size(64, 64);
		this.listView2.UseCompatibleStateImageBehavior = false;
		this.listView2.SetView(View.Tile);
		this.imageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(StringTable.GetString(1483902641));
		this.imageList1.TransparentColor = Color.Transparent;
		this.imageList1.Images.SetKeyName(0, StringTable.GetString(1483902612));
		this.imageList1.Images.SetKeyName(1, StringTable.GetString(1483902563));
		this.imageList1.Images.SetKeyName(2, StringTable.GetString(1483902590));
		this.imageList1.Images.SetKeyName(3, StringTable.GetString(1483902541));
		this.imageList1.Images.SetKeyName(4, StringTable.GetString(1483902552));
		this.imageList1.Images.SetKeyName(5, StringTable.GetString(1483902519));
		this.imageList1.Images.SetKeyName(6, StringTable.GetString(1483902466));
		this.imageList1.Images.SetKeyName(7, StringTable.GetString(1483902481));
		this.imageList1.Images.SetKeyName(8, StringTable.GetString(1483902956));
		this.imageList1.Images.SetKeyName(9, StringTable.GetString(1483902971));
		this.imageList1.Images.SetKeyName(10, StringTable.GetString(1483902934));
		this.imageList1.Images.SetKeyName(11, StringTable.GetString(1483902885));
		this.checkBox6.AutoSize = true;
		this.checkBox6.Location = new Point(66, 197);
		this.checkBox6.Name = StringTable.GetString(1483922785);
		this.checkBox6.Size = new Size(48, 16);
		this.checkBox6.TabIndex = 22;
		this.checkBox6.Text = StringTable.GetString(1483931580);
		this.checkBox6.UseVisualStyleBackColor = true;
		this.checkBox7.AutoSize = true;
		this.checkBox7.Location = new Point(12, 197);
		this.checkBox7.Name = StringTable.GetString(1483922836);
		this.checkBox7.Size = new Size(48, 16);
		this.checkBox7.TabIndex = 21;
		this.checkBox7.Text = StringTable.GetString(1483931548);
		this.checkBox7.UseVisualStyleBackColor = true;
		this.checkBox8.AutoSize = true;
		this.checkBox8.Location = new Point(142, 216);
		this.checkBox8.Name = StringTable.GetString(1483922881);
		this.checkBox8.Size = new Size(48, 16);
		this.checkBox8.TabIndex = 25;
		this.checkBox8.Text = StringTable.GetString(1483922854);
		this.checkBox8.UseVisualStyleBackColor = true;
		this.checkBox8.CheckedChanged += new EventHandler(this.selectAllCheckBox_CheckedChanged);
		this.listView3.CheckBoxes = true;
		ListView.ColumnHeaderCollection columns = this.listView3.Columns;
		ColumnHeader[] columnHeaders = new ColumnHeader[1];
		columnHeaders[0] = this.columnHeader1;
		columns.AddRange(columnHeaders);
		this.listView3.Location = new Point(12, 232);
		this.listView3.Name = StringTable.GetString(1483918354);
		this.listView3.ShowGroups = false;
		this.listView3.Size = new Size(178, 96);
		this.listView3.TabIndex = 24;
		this.listView3.UseCompatibleStateImageBehavior = false;
		this.listView3.View = View.List;
		this.listView3.ItemChecked += new ItemCheckedEventHandler(this.blockList_ItemChecked);
		this.columnHeader1.Width = 100;
		this.label4.AutoSize = true;
		this.label4.Location = new Point(10, 217);
		this.label4.Name = StringTable.GetString(1483927201);
		this.label4.Size = new Size(41, 12);
		this.label4.TabIndex = 23;
		this.label4.Text = StringTable.GetString(1483922912);
		this.toolStripButton2.Image = ImageResources.GetImage16();
		this.toolStripButton2.ImageTransparentColor = Color.Magenta;
		this.toolStripButton2.Name = StringTable.GetString(1483923089);
		this.toolStripButton2.Size = new Size(60, 22);
		this.toolStripButton2.Text = StringTable.GetString(1483923049);
		base.AcceptButton = this.button1;
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(643, 394);
		base.Controls.Add(this.checkBox6);
		base.Controls.Add(this.checkBox7);
		base.Controls.Add(this.checkBox8);
		base.Controls.Add(this.listView3);
		base.Controls.Add(this.label4);
		base.Controls.Add(this.checkBox5);
		base.Controls.Add(this.checkBox4);
		base.Controls.Add(this.checkBox2);
		base.Controls.Add(this.checkBox1);
		base.Controls.Add(this.checkBox3);
		base.Controls.Add(this.label2);
		base.Controls.Add(this.comboBox1);
		base.Controls.Add(this.button2);
		base.Controls.Add(this.button1);
		base.Controls.Add(this.label1);
		base.Controls.Add(this.textBox1);
		base.Controls.Add(this.tabControl1);
		this.Name = StringTable.GetString(1483902896);
		this.Text = StringTable.GetString(1483902860);
		base.Load += new EventHandler(this.KanjiLookupForm_Load);
		((ISupportInitialize)this.listView1).EndInit();
		this.tabControl1.ResumeLayout(false);
		this.tabPage1.ResumeLayout(false);
		this.tabPage1.PerformLayout();
		this.toolStrip1.ResumeLayout(false);
		this.toolStrip1.PerformLayout();
		this.tabPage2.ResumeLayout(false);
		this.tabPage2.PerformLayout();
		this.toolStrip2.ResumeLayout(false);
		this.toolStrip2.PerformLayout();
		((ISupportInitialize)this.listView2).EndInit();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private void KanjiLookupForm_Load(object sender, EventArgs e)
	{
		// Raised for the whole setup so that adding checked block items and restoring checkbox
		// states do not fire searches.
		this.flag = true;
		base.MinimumSize = base.Size;
		foreach (string text in UnihanBlocks.GetMainBlockNames())
		{
			this.listView3.Items.Add(new ListViewItem(text)
			{
				Checked = true
			});
		}
		this.button2.Click += new EventHandler(this.clearButton_Click);
		// Must come before LoadVariants below, which reads the user-index setting from
		// this.settings.
		this.settings = this.GetContext().GetSettingsStore().GetUserSettings();
		this.glyphBinder = new GlyphBinder(this.listView1, this.toolStripButton2, this.toolStripButton1);
		this.glyphBinder.Attach(this.textBox1);
		this.checkBox3.Checked = this.GetContext().GetSettingsStore().GetAutoSearch();
		this.checkBox2.Checked = (this.checkBox5.Checked = (this.checkBox1.Checked = true));
		this.comboBox1.Font = new Font(SystemFonts.DefaultFont.FontFamily, 24f);
		// If either resource fails to load, the error is shown and the form is asked to close.
		try
		{
			this.componentMap = ResourceLoader.LoadListMap(StringTable.GetString(1483902875));
			this.LoadVariants();
		}
		catch (Exception ex)
		{
			MessageBoxHelper.ShowError(ex.Message);
			MessageBoxHelper.CloseForm(this);
		}
		this.LoadCandidates();
		this.checkBox4.Text = this.checkBox4.Text.Replace(StringTable.GetString(1483925865), StringTable.GetString(1483902817));
		BlockContext context;
		this.listView2.SetContext(context = this.GetContext());
		this.listView1.SetContext(context);
		this.listView1.ItemActivate += new EventHandler(this.resultList_ItemActivate);
		this.toolStripComboBox1.SelectedIndexChanged += new EventHandler(this.resultSort_SelectedIndexChanged);
		ControlBinder.SelectIndex(this.toolStripComboBox1.ComboBox, this.settings.GetResultSortIndex());
		this.listView2.ItemActivate += new EventHandler(this.candidateList_ItemActivate);
		// The provider is created from the font settings before the candidate sort order is
		// restored below.
		this.listView2.SetProvider(new KanjiLookupForm.BlockItemSource(this.GetContext().GetFontSettings()));
		this.toolStripComboBox2.SelectedIndexChanged += new EventHandler(this.candidateSort_SelectedIndexChanged);
		ControlBinder.SelectIndex(this.toolStripComboBox2.ComboBox, this.settings.GetCandidateSortIndex());
		this.contextMenuStrip1.ShowImageMargin = false;
		this.contextMenuStrip1.ShowCheckMargin = true;
		this.checkBox1.Checked = this.settings.GetRecursive();
		this.checkBox5.Checked = this.settings.GetIncludeSimilar();
		this.checkBox2.Checked = this.settings.GetIncludeVariants();
		this.checkBox4.Checked = this.settings.GetUseUserIndex();
		char[] chars = StringTable.GetString(1483902842).ToCharArray();
		// Sized to the string's length; Add would throw if the string held a character twice.
		this.excludedChars = new Dictionary<int, byte>(chars.Length);
		foreach (char key in chars)
		{
			this.excludedChars.Add(key, 0);
		}
		this.checkBox8.Checked = true;
		// The handlers for these two are attached only after they are set, so this initial state
		// never triggers options_Changed.
		this.checkBox7.Checked = (this.checkBox6.Checked = true);
		this.checkBox7.CheckedChanged += new EventHandler(this.options_Changed);
		this.checkBox6.CheckedChanged += new EventHandler(this.options_Changed);
		this.flag = false;
	}

	private void LoadCandidates()
	{
		try
		{
			KeyValuePair<int, int>[] ranges = ResourceLoader.LoadRanges();
			if (ranges != null)
			{
				// Keeps only components with a score above 4; a pair (code, 3) is dropped, (code,
				// 12) becomes a ScoredEntry showing 12.
				ranges = Array.FindAll<KeyValuePair<int, int>>(ranges, pair => pair.Value > 4);
				this.listView2.SetItems(Array.ConvertAll<KeyValuePair<int, int>, KanjiLookupForm.ScoredEntry>(ranges, pair => new KanjiLookupForm.ScoredEntry(pair.Key, pair.Value)));
			}
		}
		catch (Exception ex)
		{
			MessageBoxHelper.ShowError(ex.Message);
		}
	}

	private void LoadVariants()
	{
		// Reassigned from the resource on every call, so toggling the user index rebuilds both
		// maps from scratch rather than appending twice.
		this.variantGroups = ResourceLoader.LoadListMap(StringTable.GetString(1483899369));
		this.groupMembers = new Dictionary<int, List<int>>();
		int maxGroup = 0;
		foreach (KeyValuePair<int, int[]> pair in this.variantGroups)
		{
			foreach (int group in pair.Value)
			{
				// maxGroup ends as the highest built-in group number and offsets the user groups
				// below.
				if (group > maxGroup)
				{
					maxGroup = group;
				}
				List<int> members = new List<int>();
				if (!this.groupMembers.TryGetValue(group, out members))
				{
					this.groupMembers[group] = new List<int>();
				}
				this.groupMembers[group].Add(pair.Key);
			}
		}
		if (this.settings.GetUseUserIndex())
		{
			Dictionary<int, int> userIndex = ResourceLoader.ReadWordIndex(ResourceLoader.GetUserIndexPath());
			if (userIndex != null)
			{
				foreach (KeyValuePair<int, int> userPair in userIndex)
				{
					// Shifts user groups past the built-in ones: with maxGroup 120 and a user
					// value of 3, the code joins group 123.
					int group = userPair.Value + maxGroup;
					int[] groups;
					if (this.variantGroups.TryGetValue(userPair.Key, out groups))
					{
						CollectionHelper.Append<int>(ref groups, group);
						this.variantGroups[userPair.Key] = groups;
					}
					else
					{
						this.variantGroups.Add(userPair.Key, new int[] { group });
					}
					List<int> members;
					// A known group gains the code only once; an unknown group (members left null)
					// is created holding it.
					if (this.groupMembers.TryGetValue(group, out members) && !members.Contains(userPair.Key))
					{
						members.Add(userPair.Key);
					}
					else if (members == null)
					{
						this.groupMembers.Add(group, new List<int> { userPair.Key });
					}
				}
			}
		}
	}

	private void Search(bool quiet)
	{
		KanjiLookupForm.SearchQuery query = this.BuildQuery();
		if (!query.IsValid())
		{
			if (!quiet)
			{
				MessageBox.Show(StringTable.GetString(1483899387));
			}
			return;
		}
		int index = 0;
		// Multi-entry queries get a larger expansion cap (6000 vs 1000) since the intersection
		// later narrows them.
		int limit = (query.Entries.Length > 1) ? 6000 : 1000;
		List<KanjiLookupForm.ResultItem> results = new List<KanjiLookupForm.ResultItem>();
		int[][] matches = new int[query.Entries.Length][];
		foreach (CodePointEntry entry in query.Entries)
		{
			bool found = true;
			// A missing key or a null list marks the entry as not found, but variants or similar
			// characters below can still rescue it.
			if (!this.componentMap.TryGetValue(entry.GetKey(), out matches[index]) || matches[index] == null)
			{
				found = false;
			}
			if (this.checkBox2.Checked || this.checkBox5.Checked)
			{
				byte count = entry.GetCount();
				int code = entry.GetCode();
				List<CodePointEntry> alternatives = new List<CodePointEntry>();
				int[] values;
				if (this.checkBox2.Checked && this.variantGroups.TryGetValue(code, out values))
				{
					foreach (int group in values)
					{
						foreach (int member in this.groupMembers[group])
						{
							// Skips the queried code itself and any member already collected, so a
							// code shared by several groups is added once.
							if (alternatives.IndexOf((CodePointEntry)member) == -1 && member != code)
							{
								alternatives.Add(new CodePointEntry(count, member));
							}
						}
					}
				}
				// Similar characters are fetched with ByteMode.All; codes in excludedChars never
				// get this widening.
				if (this.checkBox5.Checked && !this.excludedChars.ContainsKey(code))
				{
					ICollection<int> similar = ResourceLoader.GetSimilar(code, ByteMode.All);
					if (similar != null)
					{
						foreach (int similarCode in similar)
						{
							CodePointEntry item = new CodePointEntry(count, similarCode);
							if (alternatives.IndexOf(item) == -1)
							{
								alternatives.Add(item);
							}
						}
					}
				}
				if (alternatives.Count > 0)
				{
					// Starts from the entry's own matches (or empty) and unions in each
					// alternative's list; duplicates are harmless because the lists are later
					// loaded into dictionary keys.
					List<int> combined = new List<int>((matches[index] != null) ? matches[index] : new int[0]);
					foreach (CodePointEntry alternative in alternatives)
					{
						if (this.componentMap.TryGetValue(alternative.GetKey(), out values))
						{
							combined.AddRange(values);
							found = true;
						}
					}
					matches[index] = combined.ToArray();
				}
			}
			index++;
			// One entry with no matches at all makes the whole query empty, since the result must
			// contain every entry.
			if (!found)
			{
				matches = new int[0][];
				break;
			}
		}
		if (matches.Length > 0)
		{
			// Intersection of the per-entry sets: current holds the running result, next the set
			// of the entry being added; each is expanded before comparing.
			Dictionary<int, int> current = new Dictionary<int, int>();
			Dictionary<int, int> next = new Dictionary<int, int>();
			foreach (int key in matches[0])
			{
				current[key] = 0;
			}
			this.ExpandComponents(current, limit);
			for (int i = 1; i < matches.Length; i++)
			{
				foreach (int key in matches[i])
				{
					next[key] = 0;
				}
				this.ExpandComponents(next, limit);
				int[] keys = new int[next.Keys.Count];
				next.Keys.CopyTo(keys, 0);
				// Keys are copied out first because removing from next while enumerating its Keys
				// would throw.
				foreach (int key in keys)
				{
					if (!current.ContainsKey(key))
					{
						next.Remove(key);
					}
				}
				if (next.Count == 0)
				{
					current.Clear();
					break;
				}
				// Swaps the two dictionaries: the old current is cleared and reused as the next
				// scratch set.
				Dictionary<int, int> previous = current;
				current.Clear();
				current = next;
				next = previous;
			}
			foreach (int code in current.Keys)
			{
				// Final filter: drop private-use codes, codes excluded for the chosen scope and
				// codes outside the checked blocks; with no block checked nothing passes.
				if (!UnihanBlocks.PrivateUse.Covers(code) && !ResourceLoader.IsExcluded(code, (ByteMode)query.Scope) && Array.IndexOf<Dict.UnihanBlock>(query.Blocks, UnihanBlocks.GetBlock(code)) != -1)
				{
					results.Add(new KanjiLookupForm.ResultItem(code));
				}
			}
		}
		this.listView1.SetItems(results);
		// The read-only count box always reflects the last search, including 0.
		this.textBox1.Text = results.Count.ToString();
	}

	private void ExpandComponents(Dictionary<int, int> codes, int limit)
	{
		// Without the recursive option, the sets stay as the direct map lookups.
		if (!this.checkBox1.Checked)
		{
			return;
		}
		int previousCount = 0;
		int rounds = 0;
		List<int> pending = new List<int>(codes.Keys);
		List<int> added = new List<int>();
		// Breadth-first: each round looks up only the codes added in the previous round, marking
		// new ones with value 1. It stops when a round adds nothing, the set reaches limit or
		// after 4 rounds; limit is checked only between rounds, so the set can end larger than it.
		do
		{
			previousCount = codes.Count;
			foreach (int code in pending)
			{
				int[] parents;
				if (this.componentMap.TryGetValue(((CodePointEntry)code).GetKey(), out parents))
				{
					foreach (int parent in parents)
					{
						if (!codes.ContainsKey(parent))
						{
							codes.Add(parent, 1);
							added.Add(parent);
						}
					}
				}
			}
			pending = added;
			added = new List<int>();
			rounds++;
		}
		while (codes.Count != previousCount && codes.Count < limit && rounds < 4);
	}

	/// <summary>
	/// Opens the activated result in the owning CharacterViewer window.
	/// </summary>
	private void resultList_ItemActivate(object sender, EventArgs e)
	{
		(this.GetOwnerWindow() as CharacterViewer).ShowCharacter(((DataItem)this.listView1.GetModelObject(this.listView1.FocusedItem.Index)).GetCodePoint(), false);
	}

	private KanjiLookupForm.SearchQuery BuildQuery()
	{
		KanjiLookupForm.SearchQuery query = new KanjiLookupForm.SearchQuery();
		// An empty query returns the query with its fields unset.
		int[] codes = CharCodes.ToCodePoints(this.comboBox1.Text);
		if (codes.Length == 0)
		{
			return query;
		}
		List<CodePointEntry> entries = new List<CodePointEntry>();
		int lastCode = 0;
		foreach (int code in codes)
		{
			CodePointEntry entry = (CodePointEntry)code;
			// Code points 50 to 57 are the digits 2 to 9; after a character they replace its entry
			// with a counted one, count digit minus one capped at 3, so a 3 gives count 2.
			if (lastCode > 0 && code >= 50 && code <= 57)
			{
				byte count = (byte)(code - 49);
				if (count > 3)
				{
					count = 3;
				}
				entry = new CodePointEntry(count, lastCode);
				entries.Remove((CodePointEntry)lastCode);
			}
			else if (code < 255 || code == 9733)
			{
				lastCode = 0;
				continue;
			}
			if (code > 255)
			{
				lastCode = entry.GetCode();
			}
			int last = entries.Count - 1;
			// A character repeated right after itself raises that entry's count by one, up to 3; a
			// fourth repeat is dropped.
			if (last >= 0 && entries[last].GetCode() == entry.GetCode())
			{
				CodePointEntry previous = entries[last];
				byte nextCount = (byte)(previous.GetCount() + 1);
				if (nextCount <= 3)
				{
					entries[last] = new CodePointEntry(nextCount, entry.GetCode());
				}
			}
			else
			{
				entries.Add(entry);
			}
		}
		// Sorting orders the entries, so the same components typed in a different order build the
		// same query.
		entries.Sort();
		query.Entries = entries.ToArray();
		// Scope is 1 when only checkBox7 is checked, 2 when only checkBox6 is, and 0 when both or
		// neither are; Search casts it to ByteMode.
		if (this.checkBox7.Checked && this.checkBox6.Checked)
		{
			query.Scope = 0;
		}
		else if (this.checkBox7.Checked)
		{
			query.Scope = 1;
		}
		else if (this.checkBox6.Checked)
		{
			query.Scope = 2;
		}
		else
		{
			query.Scope = 0;
		}
		ListView.CheckedListViewItemCollection checkedItems = this.listView3.CheckedItems;
		Dict.UnihanBlock[] blocks = new Dict.UnihanBlock[checkedItems.Count];
		for (int i = 0; i < blocks.Length; i++)
		{
			// Each checked item's text is parsed back to its block, matching the names listed in
			// KanjiLookupForm_Load.
			blocks[i] = UnihanBlocks.ParseBlock(checkedItems[i].Text);
		}
		query.Blocks = blocks;
		return query;
	}

	private void searchButton_Click(object sender, EventArgs e)
	{
		// Not quiet, so an invalid query shows a message box; the history is saved and the result
		// tab shown regardless.
		this.Search(false);
		this.comboBox1.SaveHistory();
		this.tabControl1.SelectedIndex = 0;
	}

	private void blockList_ItemChecked(object sender, ItemCheckedEventArgs e)
	{
		if (this.flag)
		{
			return;
		}
		// Setting CheckState below raises checkBox8's CheckedChanged; the flag keeps
		// selectAllCheckBox_CheckedChanged from re-checking every item.
		this.flag = true;
		ListView listView = sender as ListView;
		CheckBox checkBox = this.checkBox8;
		int count = listView.CheckedItems.Count;
		// Mirrors the block list into the select-all box: all checked, none checked, or
		// indeterminate for a mix.
		if (count == listView.Items.Count)
		{
			checkBox.CheckState = CheckState.Checked;
		}
		else if (count == 0)
		{
			checkBox.CheckState = CheckState.Unchecked;
		}
		else
		{
			checkBox.CheckState = CheckState.Indeterminate;
		}
		if (this.checkBox3.Checked)
		{
			this.Search(true);
		}
		this.flag = false;
	}

	private void selectAllCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		if (this.flag)
		{
			return;
		}
		this.flag = true;
		CheckBox checkBox = sender as CheckBox;
		ListView listView = this.listView3;
		foreach (ListViewItem listViewItem in listView.Items)
		{
			// Each item change raises ItemChecked, which the flag mutes, so only the single search
			// below runs.
			listViewItem.Checked = checkBox.Checked;
		}
		if (this.checkBox3.Checked)
		{
			this.Search(true);
		}
		this.flag = false;
	}

	private void options_Changed(object sender, EventArgs e)
	{
		if (this.flag)
		{
			return;
		}
		try
		{
			if (sender == this.checkBox4)
			{
				this.settings.SetUseUserIndex(this.checkBox4.Checked);
				// The new setting is saved first because LoadVariants reads it back from settings.
				this.LoadVariants();
				if (!this.checkBox4.Enabled)
				{
					return;
				}
			}
			// Query-text edits auto-search only once the text is longer than one UTF-16 unit (a
			// surrogate-pair character counts as 2); other option changes always do.
			if (this.checkBox3.Checked && ((this.comboBox1.Text.Length > 1) || sender != this.comboBox1))
			{
				this.Search(true);
			}
		}
		catch (DataFormatException ex)
		{
			// Data format errors get an extra message appended to the exception text.
			MessageBoxHelper.ShowError(ex.Message + StringTable.GetString(1483899310));
		}
		catch (Exception ex2)
		{
			MessageBoxHelper.ShowError(ex2.Message);
		}
	}

	protected override void ReleaseResources()
	{
		this.listView1.ReleaseItems();
		this.listView2.ReleaseItems();
	}

	private void clearButton_Click(object sender, EventArgs e)
	{
		this.listView1.ClearItems();
	}

	private void resultSort_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.settings.SetResultSortIndex(this.toolStripComboBox1.SelectedIndex);
		this.listView1.SetSortMode(this.toolStripComboBox1.SelectedIndex);
	}

	private void candidateList_ItemActivate(object sender, EventArgs e)
	{
		// ConvertFromUtf32 yields a surrogate pair for code points above the BMP; the new text
		// raises TextChanged and can trigger an auto-search.
		this.comboBox1.Text += char.ConvertFromUtf32(((DataItem)this.listView2.GetModelObject(this.listView2.FocusedItem.Index)).GetCodePoint());
	}

	private void candidateSort_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.settings.SetCandidateSortIndex(this.toolStripComboBox2.SelectedIndex);
		// Index 2 is the grouped-by-score view; the other indexes use the list's own sort modes.
		if (this.toolStripComboBox2.SelectedIndex == 2)
		{
			CharacterColumnHeader header = this.listView2.GetColumnHeader();
			header.SetGroupNameProvider(delegate(object groupKey)
			{
				switch ((int)groupKey)
				{
				case 2:
					return StringTable.GetString(1483899280);
				case 1:
					return StringTable.GetString(1483899239);
				}
				return StringTable.GetString(1483899277);
			});
			header.SetGroupKeySelector(delegate(object item)
			{
				int score = ((KanjiLookupForm.ScoredEntry)item).GetScore();
				// Scores above 200 fall in group 1, 50 to 200 in group 2, and 49 or below in group
				// 3; e.g. 120 is group 2.
				return score > 200 ? 1 : (score > 49 ? 2 : 3);
			});
			this.listView2.SetComparer(new KanjiLookupForm.ScoreComparer());
			this.listView2.SetShowGroups(true);
			this.listView2.Rebuild();
			return;
		}
		this.listView2.SetSortMode(this.toolStripComboBox2.SelectedIndex);
	}

	private sealed partial class SearchQuery
	{
		internal CodePointEntry[] Entries;

		internal byte Scope;

		internal Dict.UnihanBlock[] Blocks;
	}

	private sealed class ResultItem : DataItem
	{
		private int codePoint;

		public ResultItem(int code)
		{
			this.SetCodePoint(code);
		}
	}

	private sealed class ScoredEntry : DataItem
	{
		private int codePoint;

		private int count;

		public ScoredEntry(int code, int value)
		{
			this.codePoint = code;
			this.count = value;
			this.SetCodePoint(code);
		}

		/// <summary>
		/// 得分：含这个部件的字数。
		/// </summary>
		public int GetScore()
		{
			return this.count;
		}

		/// <summary>
		/// 字块下方显示得分。
		/// </summary>
		public override string GetDescription()
		{
			return this.count.ToString();
		}
	}

	private sealed class BlockItemSource : TileItemPainter
	{
		public BlockItemSource(FontSettings fontSettings) : base(fontSettings)
		{
		}
	}

	private sealed class ScoreComparer : IComparer<ListEntry>
	{
		public int Compare(ListEntry x, ListEntry y)
		{
			// Compares y to x, so higher scores come first: 300 sorts before 120.
			return (y.GetData() as KanjiLookupForm.ScoredEntry).GetScore().CompareTo((x.GetData() as KanjiLookupForm.ScoredEntry).GetScore());
		}
	}
}
