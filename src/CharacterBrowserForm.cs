/*
 * Lets the user pick a dictionary block from a tile list, narrow it to a row range, to Unicode
 * blocks and to collection status, and then gather the matching code points into a result tile
 * view. CharacterBrowserForm_Load loads the per-block row tables into tiles and wires every
 * handler. Selecting a source tile stores selectedBlockIndex. The scope, range and filter controls
 * then funnel into UpdatePreview, which reads a SearchCriteria snapshot from BuildCriteria and
 * fills resultListView with CodePointEntry items. The updating flag is shared by several handlers
 * to stop them re-entering each other while one of them changes other controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static Dict;

public sealed partial class CharacterBrowserForm : FormBase
{
    #region Nested types

    #region SearchCriteria

    private sealed partial class SearchCriteria
    {
        /// <summary>
        /// Index into tiles of the block to scan. The two bounds below are an inclusive row range
        /// within that block.
        /// </summary>
        internal int blockIndex;
        internal int rangeStart;
        internal int rangeEnd;
        /// <summary>
        /// Collection-status mode, later cast to ByteMode: 0 when both status boxes or neither are
        /// checked, 1 for collected only, 2 for unassigned only.
        /// </summary>
        internal byte matchFlags;
        /// <summary>
        /// Unicode blocks a code point must belong to. An empty array lets nothing through.
        /// </summary>
        internal UnihanBlock[] blocks;
    }

    #endregion

    #region CodePointEntry

    private sealed partial class CodePointEntry : DataItem
    {
        private int code;
        private int index;

        /// <summary>
        /// The index is the row of the block table where the code point was found.
        /// </summary>
        public CodePointEntry(int code, int index)
        {
            this.Code = code;
            this.Index = index;
        }
    }

    #endregion

    #region CodePointComparer

    /// <summary>
    /// Orders result entries by Code and uses CodePoint only to break ties. Both entries are
    /// expected to wrap a CodePointEntry.
    /// </summary>
    private sealed class CodePointComparer : IComparer<ListEntry>
    {
        public int Compare(ListEntry x, ListEntry y)
        {
            CodePointEntry a = x.GetItem() as CodePointEntry;
            CodePointEntry b = y.GetItem() as CodePointEntry;
            int code = a.Code;
            int result = code.CompareTo(b.Code);
            if (result != 0)
            {
                return result;
            }
            return a.CodePoint.CompareTo(b.CodePoint);
        }
    }

    #endregion

    #region SearchQueryState

    private sealed partial class SearchQueryState
    {
        /// <summary>
        /// Number parsed from the query, used when it is between 1 and 17.
        /// </summary>
        public int blockValue;
        /// <summary>
        /// Lower-cased query. A text search is prefixed with "｜" before matching.
        /// </summary>
        public string queryText;
    }

    #endregion

    #region BlockIndexProvider

    private sealed class BlockIndexProvider : TileItemPainter
    {
        /// <summary>
        /// Row count of each block table, in the same order as tiles.
        /// </summary>
        private int[] rowCounts;

        public BlockIndexProvider(FontSettings settings, RadicalStrokeRows[] tiles) : base(settings)
        {
            this.rowCounts = new int[tiles.Length];
            for (int j = 0; j < tiles.Length; j++)
            {
                this.rowCounts[j] = tiles[j].GetRowCount();
            }
        }
    }

    #endregion

    #region SearchResultState

    private sealed partial class SearchResultState
    {
        public SearchQueryState queryState;
        public CharacterInfo blockData;
    }

    #endregion

    #endregion

    private IContainer components;
    private CharacterListView sourceListView;
    private CharacterColumnHeader characterColumn;
    private ResultListView resultListView;
    private CheckBox selectAllCheckBox;
    private Label filterLabel;
    private ListView blockListView;
    private ColumnHeader blockColumn;
    private TabControl tabControl;
    private TabPage rangeTabPage;
    private TabPage pickTabPage;
    private Label countUnitLabel;
    private TextBox countTextBox;
    private Button collectButton;
    private Button refreshButton;
    private CheckBox unassignedCheckBox;
    private CheckBox collectedCheckBox;
    private GlyphPreviewBox previewBox;
    private Label toLabel;
    private NumericUpDown rangeEndBox;
    private NumericUpDown rangeStartBox;
    private Label fromLabel;
    private Label useLabel;
    private RadioButton rangeRadioButton;
    private RadioButton allKnownRadioButton;
    private Label rangeToLabel;
    private Panel scopePanel;
    private TextBox queryTextBox;
    private Label queryLabel;
    private CheckBox showMissingCheckBox;
    private ContextMenuStrip sortMenu;
    private ToolStrip toolStrip;
    private ToolStripLabel displayLabel;
    private ToolStripComboBox displayComboBox;
    private ToolStripDropDownButton sortButton;
    private ToolStripDropDownButton layoutButton;
    private Label hintLabel;
    private Button previousButton;
    private Button nextButton;
    private RadioButton wholeRadioButton;
    /// <summary>
    /// Re-entrancy guard for OnScopeChanged, OnSelectAllChanged and OnBlockItemChecked, which all
    /// change other controls whose events would otherwise call back in.
    /// </summary>
    private bool updating;
    private ProfileService profile;
    /// <summary>
    /// Set from the focused source tile and read by BuildCriteria, so the preview always scans the
    /// last block the user selected.
    /// </summary>
    private int selectedBlockIndex;
    /// <summary>
    /// Per-block row tables loaded at startup. They are indexed by the block index that
    /// CodePointInfo reports.
    /// </summary>
    private RadicalStrokeRows[] tiles;
    private GlyphBinder glyphBinder;

    public CharacterBrowserForm()
    {
        InitializeComponent();
        // The icon is set only after InitializeComponent, once the form's handle-free properties
        // exist.
        ControlBinder.SetIcon(this, ImageResources.GetImage32());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.sourceListView = new CharacterListView();
        this.characterColumn = new CharacterColumnHeader();
        this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
        this.filterLabel = new System.Windows.Forms.Label();
        this.resultListView = new ResultListView();
        this.blockListView = new System.Windows.Forms.ListView();
        this.blockColumn = new System.Windows.Forms.ColumnHeader();
        this.tabControl = new System.Windows.Forms.TabControl();
        this.rangeTabPage = new System.Windows.Forms.TabPage();
        this.hintLabel = new System.Windows.Forms.Label();
        this.showMissingCheckBox = new System.Windows.Forms.CheckBox();
        this.queryTextBox = new System.Windows.Forms.TextBox();
        this.queryLabel = new System.Windows.Forms.Label();
        this.pickTabPage = new System.Windows.Forms.TabPage();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.displayLabel = new System.Windows.Forms.ToolStripLabel();
        this.displayComboBox = new System.Windows.Forms.ToolStripComboBox();
        this.sortButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.sortMenu = new System.Windows.Forms.ContextMenuStrip(components);
        this.layoutButton = new System.Windows.Forms.ToolStripDropDownButton();
        this.countUnitLabel = new System.Windows.Forms.Label();
        this.countTextBox = new System.Windows.Forms.TextBox();
        this.unassignedCheckBox = new System.Windows.Forms.CheckBox();
        this.collectedCheckBox = new System.Windows.Forms.CheckBox();
        this.previewBox = new GlyphPreviewBox();
        this.toLabel = new System.Windows.Forms.Label();
        this.rangeEndBox = new System.Windows.Forms.NumericUpDown();
        this.rangeStartBox = new System.Windows.Forms.NumericUpDown();
        this.fromLabel = new System.Windows.Forms.Label();
        this.useLabel = new System.Windows.Forms.Label();
        this.rangeRadioButton = new System.Windows.Forms.RadioButton();
        this.allKnownRadioButton = new System.Windows.Forms.RadioButton();
        this.rangeToLabel = new System.Windows.Forms.Label();
        this.scopePanel = new System.Windows.Forms.Panel();
        this.previousButton = new System.Windows.Forms.Button();
        this.nextButton = new System.Windows.Forms.Button();
        this.wholeRadioButton = new System.Windows.Forms.RadioButton();
        this.collectButton = new System.Windows.Forms.Button();
        this.refreshButton = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.sourceListView)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.resultListView)).BeginInit();
        this.tabControl.SuspendLayout();
        this.rangeTabPage.SuspendLayout();
        this.pickTabPage.SuspendLayout();
        this.toolStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEndBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeStartBox)).BeginInit();
        this.scopePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // sourceListView
        // 
        this.sourceListView.AllColumns.Add(this.characterColumn);
        this.sourceListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.sourceListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.characterColumn});
        this.sourceListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
        this.sourceListView.Location = new System.Drawing.Point(6, 55);
        this.sourceListView.MultiSelect = false;
        this.sourceListView.Name = "sourceListView";
        this.sourceListView.OwnerDraw = true;
        this.sourceListView.Size = new System.Drawing.Size(415, 255);
        this.sourceListView.TabIndex = 0;
        this.sourceListView.TileSize = new System.Drawing.Size(64, 64);
        this.sourceListView.UseCompatibleStateImageBehavior = false;
        this.sourceListView.UseHoverSelection = true;
        this.sourceListView.View = System.Windows.Forms.View.Tile;
        // 
        // characterColumn
        // 
        this.characterColumn.CellPadding = null;
        this.characterColumn.Text = "汉字";
        this.characterColumn.Width = 80;
        // 
        // selectAllCheckBox
        // 
        this.selectAllCheckBox.AutoSize = true;
        this.selectAllCheckBox.Location = new System.Drawing.Point(142, 222);
        this.selectAllCheckBox.Name = "selectAllCheckBox";
        this.selectAllCheckBox.Size = new System.Drawing.Size(48, 16);
        this.selectAllCheckBox.TabIndex = 7;
        this.selectAllCheckBox.Text = "全选";
        this.selectAllCheckBox.UseVisualStyleBackColor = true;
        // 
        // filterLabel
        // 
        this.filterLabel.AutoSize = true;
        this.filterLabel.Location = new System.Drawing.Point(10, 223);
        this.filterLabel.Name = "filterLabel";
        this.filterLabel.Size = new System.Drawing.Size(41, 12);
        this.filterLabel.TabIndex = 5;
        this.filterLabel.Text = "筛选：";
        // 
        // resultListView
        // 
        this.resultListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.resultListView.CheckBoxes = false;
        this.resultListView.Location = new System.Drawing.Point(6, 32);
        this.resultListView.Name = "resultListView";
        this.resultListView.OwnerDraw = true;
        this.resultListView.Size = new System.Drawing.Size(415, 278);
        this.resultListView.TabIndex = 0;
        this.resultListView.TileSize = new System.Drawing.Size(64, 64);
        this.resultListView.UseCompatibleStateImageBehavior = false;
        this.resultListView.View = System.Windows.Forms.View.Tile;
        // 
        // blockListView
        // 
        this.blockListView.CheckBoxes = true;
        this.blockListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.blockColumn});
        this.blockListView.Location = new System.Drawing.Point(12, 242);
        this.blockListView.Name = "blockListView";
        this.blockListView.ShowGroups = false;
        this.blockListView.Size = new System.Drawing.Size(178, 99);
        this.blockListView.TabIndex = 6;
        this.blockListView.UseCompatibleStateImageBehavior = false;
        this.blockListView.View = System.Windows.Forms.View.List;
        // 
        // blockColumn
        // 
        this.blockColumn.Width = 100;
        // 
        // tabControl
        // 
        this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.tabControl.Controls.Add(this.rangeTabPage);
        this.tabControl.Controls.Add(this.pickTabPage);
        this.tabControl.Location = new System.Drawing.Point(196, 35);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(435, 347);
        this.tabControl.TabIndex = 8;
        // 
        // rangeTabPage
        // 
        this.rangeTabPage.Controls.Add(this.hintLabel);
        this.rangeTabPage.Controls.Add(this.showMissingCheckBox);
        this.rangeTabPage.Controls.Add(this.queryTextBox);
        this.rangeTabPage.Controls.Add(this.queryLabel);
        this.rangeTabPage.Controls.Add(this.sourceListView);
        this.rangeTabPage.Location = new System.Drawing.Point(4, 22);
        this.rangeTabPage.Name = "rangeTabPage";
        this.rangeTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.rangeTabPage.Size = new System.Drawing.Size(427, 321);
        this.rangeTabPage.TabIndex = 0;
        this.rangeTabPage.Text = "范围";
        this.rangeTabPage.UseVisualStyleBackColor = true;
        // 
        // hintLabel
        // 
        this.hintLabel.AutoSize = true;
        this.hintLabel.Location = new System.Drawing.Point(147, 9);
        this.hintLabel.Name = "hintLabel";
        this.hintLabel.Size = new System.Drawing.Size(233, 12);
        this.hintLabel.TabIndex = 4;
        this.hintLabel.Text = "按下Ctrl + A可选择范围内已筛选的汉字";
        // 
        // showMissingCheckBox
        // 
        this.showMissingCheckBox.AutoSize = true;
        this.showMissingCheckBox.Location = new System.Drawing.Point(8, 33);
        this.showMissingCheckBox.Name = "showMissingCheckBox";
        this.showMissingCheckBox.Size = new System.Drawing.Size(120, 16);
        this.showMissingCheckBox.TabIndex = 3;
        this.showMissingCheckBox.Text = "显示没有字源的汉字";
        this.showMissingCheckBox.UseVisualStyleBackColor = true;
        this.showMissingCheckBox.CheckedChanged += new System.EventHandler(this.OnShowMissingChanged);
        // 
        // queryTextBox
        // 
        this.queryTextBox.Location = new System.Drawing.Point(77, 6);
        this.queryTextBox.Name = "queryTextBox";
        this.queryTextBox.Size = new System.Drawing.Size(64, 21);
        this.queryTextBox.TabIndex = 2;
        this.queryTextBox.TextChanged += new System.EventHandler(this.OnQueryTextChanged);
        // 
        // queryLabel
        // 
        this.queryLabel.AutoSize = true;
        this.queryLabel.Location = new System.Drawing.Point(6, 9);
        this.queryLabel.Name = "queryLabel";
        this.queryLabel.Size = new System.Drawing.Size(65, 12);
        this.queryLabel.TabIndex = 1;
        this.queryLabel.Text = "文字筛选：";
        // 
        // pickTabPage
        // 
        this.pickTabPage.Controls.Add(this.resultListView);
        this.pickTabPage.Controls.Add(this.toolStrip);
        this.pickTabPage.Location = new System.Drawing.Point(4, 22);
        this.pickTabPage.Name = "pickTabPage";
        this.pickTabPage.Padding = new System.Windows.Forms.Padding(3);
        this.pickTabPage.Size = new System.Drawing.Size(427, 321);
        this.pickTabPage.TabIndex = 1;
        this.pickTabPage.Text = "选字";
        this.pickTabPage.UseVisualStyleBackColor = true;
        // 
        // toolStrip
        // 
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.displayLabel,
        this.displayComboBox,
        this.sortButton,
        this.layoutButton});
        this.toolStrip.Location = new System.Drawing.Point(3, 3);
        this.toolStrip.Name = "toolStrip1";
        this.toolStrip.Size = new System.Drawing.Size(421, 25);
        this.toolStrip.TabIndex = 4;
        this.toolStrip.Text = "toolStrip1";
        // 
        // displayLabel
        // 
        this.displayLabel.Name = "displayLabel";
        this.displayLabel.Size = new System.Drawing.Size(67, 22);
        this.displayLabel.Text = "显示：";
        // 
        // displayComboBox
        // 
        this.displayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.displayComboBox.Items.AddRange(new object[] {
        "首次出现",
        "本字形首次出现",
        "Unicode分区"});
        this.displayComboBox.Name = "displayComboBox";
        this.displayComboBox.Size = new System.Drawing.Size(100, 25);
        // 
        // sortButton
        // 
        this.sortButton.DropDown = this.sortMenu;
        this.sortButton.Image = ImageResources.GetImage21();
        this.sortButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.sortButton.Name = "sortButton";
        this.sortButton.Size = new System.Drawing.Size(84, 22);
        this.sortButton.Text = "字典顺序";
        // 
        // sortMenu
        // 
        this.sortMenu.Name = "contextMenuStrip1";
        this.sortMenu.OwnerItem = this.sortButton;
        this.sortMenu.Size = new System.Drawing.Size(61, 4);
        // 
        // layoutButton
        // 
        this.layoutButton.Image = ImageResources.GetImage16();
        this.layoutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.layoutButton.Name = "layoutButton";
        this.layoutButton.Size = new System.Drawing.Size(60, 22);
        this.layoutButton.Text = "66 行列";
        // 
        // countUnitLabel
        // 
        this.countUnitLabel.AutoSize = true;
        this.countUnitLabel.Location = new System.Drawing.Point(600, 11);
        this.countUnitLabel.Name = "countUnitLabel";
        this.countUnitLabel.Size = new System.Drawing.Size(17, 12);
        this.countUnitLabel.TabIndex = 12;
        this.countUnitLabel.Text = "字";
        // 
        // countTextBox
        // 
        this.countTextBox.Location = new System.Drawing.Point(535, 8);
        this.countTextBox.Name = "countTextBox";
        this.countTextBox.ReadOnly = true;
        this.countTextBox.Size = new System.Drawing.Size(59, 21);
        this.countTextBox.TabIndex = 11;
        // 
        // unassignedCheckBox
        // 
        this.unassignedCheckBox.AutoSize = true;
        this.unassignedCheckBox.Location = new System.Drawing.Point(66, 200);
        this.unassignedCheckBox.Name = "unassignedCheckBox";
        this.unassignedCheckBox.Size = new System.Drawing.Size(48, 16);
        this.unassignedCheckBox.TabIndex = 4;
        this.unassignedCheckBox.Text = "未指定字源";
        this.unassignedCheckBox.UseVisualStyleBackColor = true;
        // 
        // collectedCheckBox
        // 
        this.collectedCheckBox.AutoSize = true;
        this.collectedCheckBox.Location = new System.Drawing.Point(12, 200);
        this.collectedCheckBox.Name = "collectedCheckBox";
        this.collectedCheckBox.Size = new System.Drawing.Size(48, 16);
        this.collectedCheckBox.TabIndex = 3;
        this.collectedCheckBox.Text = "已收字";
        this.collectedCheckBox.UseVisualStyleBackColor = true;
        // 
        // previewBox
        // 
        this.previewBox.CodePoint = 0;
        this.previewBox.Location = new System.Drawing.Point(12, 12);
        this.previewBox.Name = "previewBox";
        this.previewBox.FontSettings = null;
        this.previewBox.Size = new System.Drawing.Size(70, 70);
        this.previewBox.TabIndex = 0;
        // 
        // toLabel
        // 
        this.toLabel.AutoSize = true;
        this.toLabel.Location = new System.Drawing.Point(88, 38);
        this.toLabel.Name = "toLabel";
        this.toLabel.Size = new System.Drawing.Size(17, 12);
        this.toLabel.TabIndex = 1;
        this.toLabel.Text = "至";
        // 
        // rangeEndBox
        // 
        this.rangeEndBox.Location = new System.Drawing.Point(99, 71);
        this.rangeEndBox.Name = "rangeEndBox";
        this.rangeEndBox.Size = new System.Drawing.Size(48, 21);
        this.rangeEndBox.TabIndex = 9;
        this.rangeEndBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // rangeStartBox
        // 
        this.rangeStartBox.Location = new System.Drawing.Point(22, 71);
        this.rangeStartBox.Name = "rangeStartBox";
        this.rangeStartBox.Size = new System.Drawing.Size(48, 21);
        this.rangeStartBox.TabIndex = 7;
        this.rangeStartBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // fromLabel
        // 
        this.fromLabel.AutoSize = true;
        this.fromLabel.Location = new System.Drawing.Point(-1, 73);
        this.fromLabel.Name = "fromLabel";
        this.fromLabel.Size = new System.Drawing.Size(17, 12);
        this.fromLabel.TabIndex = 6;
        this.fromLabel.Text = "从";
        // 
        // useLabel
        // 
        this.useLabel.AutoSize = true;
        this.useLabel.Location = new System.Drawing.Point(-2, 5);
        this.useLabel.Name = "useLabel";
        this.useLabel.Size = new System.Drawing.Size(41, 12);
        this.useLabel.TabIndex = 0;
        this.useLabel.Text = "使用：";
        // 
        // rangeRadioButton
        // 
        this.rangeRadioButton.AutoSize = true;
        this.rangeRadioButton.Location = new System.Drawing.Point(45, 27);
        this.rangeRadioButton.Name = "rangeRadioButton";
        this.rangeRadioButton.Size = new System.Drawing.Size(71, 16);
        this.rangeRadioButton.TabIndex = 2;
        this.rangeRadioButton.Text = "该區段：";
        this.rangeRadioButton.UseVisualStyleBackColor = true;
        // 
        // allKnownRadioButton
        // 
        this.allKnownRadioButton.AutoSize = true;
        this.allKnownRadioButton.Location = new System.Drawing.Point(45, 49);
        this.allKnownRadioButton.Name = "allKnownRadioButton";
        this.allKnownRadioButton.Size = new System.Drawing.Size(59, 16);
        this.allKnownRadioButton.TabIndex = 5;
        this.allKnownRadioButton.Text = "区间内所有已知汉字";
        this.allKnownRadioButton.UseVisualStyleBackColor = true;
        // 
        // rangeToLabel
        // 
        this.rangeToLabel.AutoSize = true;
        this.rangeToLabel.Location = new System.Drawing.Point(76, 74);
        this.rangeToLabel.Name = "rangeToLabel";
        this.rangeToLabel.Size = new System.Drawing.Size(17, 12);
        this.rangeToLabel.TabIndex = 8;
        this.rangeToLabel.Text = "至";
        // 
        // scopePanel
        // 
        this.scopePanel.Controls.Add(this.previousButton);
        this.scopePanel.Controls.Add(this.nextButton);
        this.scopePanel.Controls.Add(this.rangeToLabel);
        this.scopePanel.Controls.Add(this.wholeRadioButton);
        this.scopePanel.Controls.Add(this.allKnownRadioButton);
        this.scopePanel.Controls.Add(this.rangeRadioButton);
        this.scopePanel.Controls.Add(this.useLabel);
        this.scopePanel.Controls.Add(this.fromLabel);
        this.scopePanel.Controls.Add(this.rangeStartBox);
        this.scopePanel.Controls.Add(this.rangeEndBox);
        this.scopePanel.Location = new System.Drawing.Point(12, 88);
        this.scopePanel.Name = "scopePanel";
        this.scopePanel.Size = new System.Drawing.Size(178, 106);
        this.scopePanel.TabIndex = 2;
        // 
        // previousButton
        // 
        this.previousButton.Image = ImageResources.GetImage24();
        this.previousButton.Location = new System.Drawing.Point(151, 24);
        this.previousButton.Name = "previousButton";
        this.previousButton.Size = new System.Drawing.Size(23, 23);
        this.previousButton.TabIndex = 4;
        this.previousButton.UseVisualStyleBackColor = true;
        // 
        // nextButton
        // 
        this.nextButton.Image = ImageResources.GetImage2();
        this.nextButton.Location = new System.Drawing.Point(122, 24);
        this.nextButton.Name = "nextButton";
        this.nextButton.Size = new System.Drawing.Size(23, 23);
        this.nextButton.TabIndex = 3;
        this.nextButton.UseVisualStyleBackColor = true;
        // 
        // wholeRadioButton
        // 
        this.wholeRadioButton.AutoSize = true;
        this.wholeRadioButton.Location = new System.Drawing.Point(45, 5);
        this.wholeRadioButton.Name = "wholeRadioButton";
        this.wholeRadioButton.Size = new System.Drawing.Size(47, 16);
        this.wholeRadioButton.TabIndex = 1;
        this.wholeRadioButton.Text = "收集字典范围內的汉字";
        this.wholeRadioButton.UseVisualStyleBackColor = true;
        // 
        // collectButton
        // 
        this.collectButton.Image = ImageResources.GetImage40();
        this.collectButton.Location = new System.Drawing.Point(196, 6);
        this.collectButton.Name = "collectButton";
        this.collectButton.Size = new System.Drawing.Size(75, 23);
        this.collectButton.TabIndex = 9;
        this.collectButton.Text = "开始收集";
        this.collectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.collectButton.UseVisualStyleBackColor = true;
        this.collectButton.Click += new System.EventHandler(this.OnCollectClick);
        // 
        // refreshButton
        // 
        this.refreshButton.Image = ImageResources.GetImage10();
        this.refreshButton.Location = new System.Drawing.Point(277, 6);
        this.refreshButton.Name = "refreshButton";
        this.refreshButton.Size = new System.Drawing.Size(75, 23);
        this.refreshButton.TabIndex = 10;
        this.refreshButton.Text = "更新列表";
        this.refreshButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.refreshButton.UseVisualStyleBackColor = true;
        // 
        // FormBatchAdd
        // 
        this.AcceptButton = this.collectButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this.ClientSize = new System.Drawing.Size(643, 394);
        this.Controls.Add(this.refreshButton);
        this.Controls.Add(this.blockListView);
        this.Controls.Add(this.collectButton);
        this.Controls.Add(this.countUnitLabel);
        this.Controls.Add(this.countTextBox);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.selectAllCheckBox);
        this.Controls.Add(this.previewBox);
        this.Controls.Add(this.collectedCheckBox);
        this.Controls.Add(this.toLabel);
        this.Controls.Add(this.filterLabel);
        this.Controls.Add(this.scopePanel);
        this.Controls.Add(this.unassignedCheckBox);
        this.Name = "FormBatchAdd";
        this.Text = "从字典与词典集成字库";
        this.Load += new System.EventHandler(this.CharacterBrowserForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.sourceListView)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.resultListView)).EndInit();
        this.tabControl.ResumeLayout(false);
        this.rangeTabPage.ResumeLayout(false);
        this.rangeTabPage.PerformLayout();
        this.pickTabPage.ResumeLayout(false);
        this.pickTabPage.PerformLayout();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rangeEndBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rangeStartBox)).EndInit();
        this.scopePanel.ResumeLayout(false);
        this.scopePanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    #region Event Implements

    /// <summary>
    /// Load事件对应方法。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void CharacterBrowserForm_Load(object sender, EventArgs e)
    {
        // The profile is read first because the sort mode is restored from it later in this
        // method.
        profile = this.GetHost().GetSession().GetProfile();
        try
        {
            // If loading throws, the error is shown and the form is closed, and tiles stays null,
            // so the check below stops the rest of the setup.
            tiles = ResourceLoader.LoadBlocks();
        }
        catch (Exception err)
        {
            MessageBoxHelper.ShowError(err.Message);
            MessageBoxHelper.CloseForm(this);
        }
        if (tiles == null)
        {
            return;
        }

        // Raised during wiring so that any guarded handler fired by the default values below does
        // nothing until setup ends.
        updating = true;
        glyphBinder = new GlyphBinder(resultListView, layoutButton, sortButton);
        glyphBinder.AttachCounter(countTextBox);
        ItemBinder<CodePointInfo> binder = new ItemBinder<CodePointInfo>(characterColumn);
        binder.SetValueGetter(info => info.GetBlockIndex());
        binder.SetKeySelector(info => info.GetSortKey());
        characterColumn.SetLabelFormatter(value =>
        {
            CodePointInfo info = CodePointInfo.FromIndex((int)value);
            // Inserts the marker after the first character of the text. For example, a text "ab"
            // is shown as "a", the marker, then "b", and a one-character text is shown as that
            // character followed by the marker.
            return info.GetText().Substring(0, 1) + info.GetMarker() + ((info.GetText().Length <= 1) ? string.Empty : info.GetText().Substring(1));
        });
        characterColumn.SetGroupNameProvider(value => value.ToString() + "#");

        // set default value
        collectedCheckBox.Checked = true;
        // Both status boxes start checked, which gives matchFlags 0 in BuildCriteria.
        unassignedCheckBox.Checked = true;
        foreach (string regionName in UnihanBlocks.GetMainBlockNames())
        {
            ListViewItem ctl = blockListView.Items.Add(regionName);
            ctl.Checked = true;
        }
        selectAllCheckBox.Checked = true;
        // The same font settings object goes to the checkbox state, the preview box and the tile
        // provider, so OnShowMissingChanged affects all three.
        showMissingCheckBox.Checked = this.GetHost().GetFontSettings().IsEnabled();
        previewBox.FontSettings = this.GetHost().GetFontSettings();
        previewBox.Cursor = Cursors.Hand;
        previewBox.Click += new EventHandler(this.OnPreviewClick);
        sourceListView.SetProvider(new BlockIndexProvider(this.GetHost().GetFontSettings(), tiles));
        sourceListView.SetItems(CodePointInfo.GetAll());
        sourceListView.ItemSelectionChanged += OnSourceSelectionChanged;
        sourceListView.SelectedIndexChanged += OnFilterChanged;
        sourceListView.ItemActivate += OnCollectClick;
        collectedCheckBox.CheckedChanged += OnFilterChanged;
        unassignedCheckBox.CheckedChanged += OnFilterChanged;
        // OnRangeValueChanged is registered before OnFilterChanged, so the boxes are already
        // ordered when the preview is rebuilt.
        rangeStartBox.ValueChanged += OnRangeValueChanged;
        rangeEndBox.ValueChanged += OnRangeValueChanged;
        rangeStartBox.ValueChanged += OnFilterChanged;
        rangeEndBox.ValueChanged += OnFilterChanged;
        // On the radio buttons, OnScopeChanged runs before OnFilterChanged, so the enabled state
        // is updated before the preview is rebuilt.
        wholeRadioButton.CheckedChanged += OnScopeChanged;
        rangeRadioButton.CheckedChanged += OnScopeChanged;
        allKnownRadioButton.CheckedChanged += OnScopeChanged;
        wholeRadioButton.CheckedChanged += OnFilterChanged;
        rangeRadioButton.CheckedChanged += OnFilterChanged;
        allKnownRadioButton.CheckedChanged += OnFilterChanged;
        selectAllCheckBox.CheckedChanged += OnSelectAllChanged;
        blockListView.ItemChecked += OnBlockItemChecked;
        nextButton.Click += this.OnNextClick;
        previousButton.Click += this.OnPreviousClick;
        resultListView.ItemActivate += this.OnResultActivate;
        resultListView.SetComparer(new CodePointComparer());
        resultListView.SetHost(this.GetHost());
        displayComboBox.SelectedIndexChanged += new EventHandler(this.OnSortModeChanged);
        // The sort handler is already attached, so restoring the saved mode also applies it to the
        // result view.
        ControlBinder.SelectIndex(displayComboBox.ComboBox, profile.GetSortMode());
        refreshButton.Click += new EventHandler(this.OnRefreshClick);
        sortMenu.ShowImageMargin = false;
        sortMenu.ShowCheckMargin = true;
        // Cleared before the selections below so that they fire their handlers normally. Checking
        // wholeRadioButton then produces the first preview through OnScopeChanged and
        // OnFilterChanged.
        updating = false;
        sourceListView.FocusedItem = sourceListView.GetItems()[0];
        sourceListView.SetSelectedIndex(0);
        wholeRadioButton.Checked = true;
    }

    /// <summary>
    /// 切换收集范围。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnScopeChanged(object sender, EventArgs e)
    {
        // Clicking one radio button raises CheckedChanged on the button being unchecked as well.
        // Only the newly checked one is handled.
        if (updating || !((RadioButton)sender).Checked)
        {
            return;
        }
        updating = true;
        // Start box and navigation buttons are enabled in every mode except the whole-range mode.
        rangeStartBox.Enabled = rangeEndBox.Enabled = (nextButton.Enabled = (previousButton.Enabled = !wholeRadioButton.Checked));
        // The end box is usable only in range mode. In the all-known mode the end just mirrors the
        // start.
        rangeEndBox.Enabled = rangeRadioButton.Checked;
        updating = false;
    }
    /// <summary>
    /// 指定范围。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnRangeValueChanged(object sender, EventArgs e)
    {
        // Keeps start no greater than end. In all-known mode the end always follows the start, and
        // a start raised past the end drags it along: start set to 5 with end at 3 makes end 5.
        if (allKnownRadioButton.Checked || (sender == rangeStartBox && rangeStartBox.Value > rangeEndBox.Value))
        {
            rangeEndBox.Value = rangeStartBox.Value;
            return;
        }
        // A lowered end pulls the start down to match it.
        if (sender == rangeEndBox && rangeEndBox.Value < rangeStartBox.Value)
        {
            rangeStartBox.Value = rangeEndBox.Value;
        }
    }
    /// <summary>
    /// 预览过滤后的内容。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnFilterChanged(object sender, EventArgs e)
    {
        RadioButton radioButton = sender as RadioButton;
        // Ignores the unchecked half of a radio switch so that each switch rebuilds the preview
        // once.
        if (radioButton != null && !radioButton.Checked)
        {
            return;
        }
        if (!this.GetHost().GetSession().IsReady())
        {
            return;
        }
        this.UpdatePreview();
    }
    /// <summary>
    /// 预览过滤后的内容。
    /// </summary>
    private void UpdatePreview()
    {
        // 获取条件。
        SearchCriteria criteria = this.BuildCriteria();
        if (!criteria.IsValid())
        {
            MessageBox.Show("620A4449");
            return;
        }
        // Realigns the range boxes after the criteria are read. BuildCriteria has already put
        // reversed bounds into order for this scan.
        OnRangeValueChanged(rangeStartBox, null);
        // 构造过滤条件。
        List<CodePointEntry> entries = new List<CodePointEntry>();
        RadicalStrokeRows tile = tiles[criteria.blockIndex];
        // Rows are inclusive at both ends, and rows without codes are skipped.
        for (int row = criteria.rangeStart; row <= criteria.rangeEnd; row++)
        {
            int[] codes = tile.GetCodes(row);
            if (codes == null)
            {
                continue;
            }
            foreach (int code in codes)
            {
                // A code is kept only when ResourceLoader does not exclude it under the status
                // mode and its Unicode block is one of the checked blocks.
                if (!ResourceLoader.IsExcluded(code, (ByteMode)criteria.matchFlags) && System.Array.IndexOf<UnihanBlock>(criteria.blocks, UnihanBlocks.GetBlock(code)) != -1)
                {
                    entries.Add(new CodePointEntry(code, row));
                }
            }
        }
        // The count box shows how many entries the list holds after SetItems.
        resultListView.SetItems(entries);
        countTextBox.Text = resultListView.GetItems().Count.ToString();
    }
    /// <summary>
    /// 直接映射到数据来源。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnResultActivate(object sender, EventArgs e)
    {
        ((object)this.GetMainView() as CharacterViewer).ShowCharacter(((DataItem)resultListView.GetModelObject(resultListView.FocusedItem.Index)).CodePoint, false);
    }
    /// <summary>
    /// 创建筛选条件。
    /// </summary>
    /// <returns>当前界面设置的筛选条件。</returns>
    private SearchCriteria BuildCriteria()
    {
        SearchCriteria criteria = new SearchCriteria();
        criteria.blockIndex = selectedBlockIndex;
        if (wholeRadioButton.Checked)
        {
            // Whole mode scans from row 0 up to the end box's Maximum, whatever values the boxes
            // hold.
            criteria.rangeStart = 0;
            criteria.rangeEnd = (int)rangeEndBox.Maximum;
        }
        else
        {
            criteria.rangeStart = (int)rangeStartBox.Value;
            // All-known mode scans only the start row.
            criteria.rangeEnd = ((rangeRadioButton.Checked ? ((int)rangeEndBox.Value) : criteria.rangeStart));
            // Reversed bounds are swapped: start 7 and end 3 scan rows 3 to 7.
            if (criteria.rangeStart > criteria.rangeEnd)
            {
                int num = criteria.rangeStart;
                criteria.rangeStart = criteria.rangeEnd;
                criteria.rangeEnd = num;
            }
        }
        System.Windows.Forms.ListView.CheckedListViewItemCollection checkedItems = blockListView.CheckedItems;
        criteria.blocks = new UnihanBlock[checkedItems.Count];
        for (int i = 0; i < criteria.blocks.Length; i++)
        {
            // Block names are parsed back from the list item texts, which Load filled from
            // UnihanBlocks.GetMainBlockNames.
            criteria.blocks[i] = UnihanBlocks.ParseBlock(checkedItems[i].Text);
        }
        // Both checked or neither checked gives 0, collected only gives 1, unassigned only gives
        // 2.
        criteria.matchFlags = (byte)((collectedCheckBox.Checked && unassignedCheckBox.Checked) ? 0 : (collectedCheckBox.Checked ? 1 : (unassignedCheckBox.Checked ? 2 : 0)));
        return criteria;
    }
    /// <summary>
    /// 反选与全选。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnSelectAllChanged(object sender, EventArgs e)
    {
        // Returns when the change came from OnBlockItemChecked setting this box's state.
        if (updating)
        {
            return;
        }
        // Setting every item raises ItemChecked for each one. The guard makes those calls return,
        // so the preview is rebuilt once at the end.
        updating = true;
        CheckBox checkBox = sender as CheckBox;
        foreach (ListViewItem item in blockListView.Items)
        {
            item.Checked = checkBox.Checked;
        }
        if (this.GetHost().GetSession().IsReady())
        {
            this.UpdatePreview();
        }
        updating = false;
    }
    /// <summary>
    /// 检查已选择的区段和数据。
    /// </summary>
    /// <param name="sender">标识是从哪个控件中触发的。</param>
    /// <param name="e">保存事件数据的类对象。此类是此事件中调用的方法的父类。</param>
    private void OnBlockItemChecked(object sender, ItemCheckedEventArgs e)
    {
        if (updating)
        {
            return;
        }
        updating = true;
        ListView listView = sender as ListView;
        CheckBox checkBox = selectAllCheckBox;
        int checkedCount = listView.CheckedItems.Count;
        // Mirrors the block selection as a three-state box: all checked, none checked or some
        // checked. For example, 2 of 5 checked gives Indeterminate.
        if (checkedCount == listView.Items.Count)
        {
            checkBox.CheckState = CheckState.Checked;
        }
        else if (checkedCount == 0)
        {
            checkBox.CheckState = CheckState.Unchecked;
        }
        else
        {
            checkBox.CheckState = CheckState.Indeterminate;
        }
        if (this.GetHost().GetSession().IsReady())
        {
            this.UpdatePreview();
        }
        updating = false;
    }
    /// <summary>
    /// 收集汉字并转到选字界面。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnCollectClick(object sender, EventArgs e)
    {
        // Rebuilds the result list before switching to the picking tab, so the tab shows the
        // current criteria.
        this.UpdatePreview();
        this.tabControl.SelectedTab = this.pickTabPage;
    }
    /// <summary>
    /// 按文字筛选范围列表。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnQueryTextChanged(object sender, EventArgs e)
    {
        // User-typed "｜" is removed, so that character reaches the text match only through the
        // prefix CreateFilter adds.
        string query = this.queryTextBox.Text.Replace("｜", string.Empty).Trim().ToLowerInvariant();
        sourceListView.SetFilter(this.CreateFilter(query));
    }
    /// <summary>
    /// 设置查询条件。
    /// </summary>
    /// <param name="query">查询条件。</param>
    /// <returns>返回新的动态筛选器。</returns>
    private PredicateFilter CreateFilter(string query)
    {
        SearchQueryState state = new SearchQueryState();
        state.queryText = query;
        // An empty query gives a null filter.
        if (string.IsNullOrEmpty(state.queryText))
        {
            return null;
        }
        state.blockValue = ValueConverter.ParseIntOrDefault(state.queryText, 0);
        // A whole number from 1 to 17 filters by block value. Text that does not parse becomes 0,
        // and "18" falls through to the code point lookup.
        if (state.blockValue > 0 && state.blockValue < 18)
        {
            return new PredicateFilter(new Predicate<object>(state.MatchesBlockValue));
        }
        int code = CharCodes.ToCodePoint(state.queryText);
        // A query that maps to a code point outside NoneCjk filters by that character's data. If
        // the data cannot be loaded, no filter is returned.
        if (UnihanBlocks.GetBlock(code) != UnihanBlock.NoneCjk)
        {
            SearchResultState result = new SearchResultState();
            result.queryState = state;
            result.blockData = ResourceLoader.LoadCodePointData(code);
            if (result.blockData != null)
            {
                return new PredicateFilter(new Predicate<object>(result.Matches));
            }
            return null;
        }
        // Anything else is matched as text with the "｜" prefix.
        state.queryText = "｜" + state.queryText;
        return new PredicateFilter(new Predicate<object>(state.MatchesText));
    }
    /// <summary>
    /// 切换是否显示没有字源的汉字。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnShowMissingChanged(object sender, EventArgs e)
    {
        // Stores the choice in the shared font settings and repaints the source tiles, which read
        // those settings.
        this.GetHost().GetFontSettings().SetEnabled(this.showMissingCheckBox.Checked);
        sourceListView.Refresh();
    }
    /// <summary>
    /// 刷新显示。
    /// </summary>
    protected override void RefreshDisplay()
    {
        // Repaints all three views, for example after the shared font settings have changed.
        previewBox.Refresh();
        sourceListView.Refresh();
        this.resultListView.RefreshItems();
    }
    /// <summary>
    /// 转到选字界面。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnPreviewClick(object sender, EventArgs e)
    {
        this.tabControl.SelectedTab = this.pickTabPage;
    }
    /// <summary>
    /// 更新预览的汉字。
    /// </summary>
    /// <param name="sender">标识哪个元素产生事件。</param>
    /// <param name="e">保存事件数据的参数。</param>
    private void OnSourceSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
        if (sourceListView.FocusedItem == null || sourceListView.GetSelectedIndex() == -1)
        {
            return;
        }
        CodePointInfo info = sourceListView.GetModelObject(sourceListView.FocusedItem.Index) as CodePointInfo;
        // The block index is kept for BuildCriteria, and the preview shows the first code point of
        // the tile's text.
        this.selectedBlockIndex = info.GetBlockIndex();
        previewBox.CodePoint = char.ConvertToUtf32(info.GetText(), 0);
        previewBox.Invalidate();
    }
    /// <summary>
    /// 范围后移一位。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnNextClick(object sender, EventArgs e)
    {
        updating = true;
        // Steps the end box before the start box so the start never passes the end. Start 3 and
        // end 3 become 4 and 4. Stepping the start first would push the end to 4 through
        // OnRangeValueChanged and then step it on to 5.
        ControlBinder.StepValue(rangeEndBox, 1);
        updating = false;
        ControlBinder.StepValue(rangeStartBox, 1);
    }
    /// <summary>
    /// 范围前移一位。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnPreviousClick(object sender, EventArgs e)
    {
        updating = true;
        // Steps the start box first for the same reason: start 3 and end 3 become 2 and 2.
        ControlBinder.StepValue(rangeStartBox, -1);
        updating = false;
        ControlBinder.StepValue(rangeEndBox, -1);
    }
    /// <summary>
    /// 更改排序方式。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnSortModeChanged(object sender, EventArgs e)
    {
        // Saves the mode to the profile, which Load reads back the next time the form opens.
        profile.SetSortMode(displayComboBox.SelectedIndex);
        resultListView.SetSortMode(displayComboBox.SelectedIndex);
    }
    /// <summary>
    /// 重构列表。
    /// </summary>
    /// <param name="sender">事件源。</param>
    /// <param name="e">事件参数。</param>
    private void OnRefreshClick(object sender, EventArgs e)
    {
        // Rebuilds the result view from its current items.
        resultListView.Rebuild();
    }

    #endregion
}
