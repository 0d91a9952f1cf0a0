partial class SymbolEditorForm {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.tslbFind = new System.Windows.Forms.ToolStripButton();
        this.tsbSave = new System.Windows.Forms.ToolStripButton();
        this.tspMain = new System.Windows.Forms.ToolStrip();
        this.tssSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.tslSearch = new System.Windows.Forms.ToolStripLabel();
        this.txtSearch = new System.Windows.Forms.ToolStripTextBox();
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.tspTagItem = new System.Windows.Forms.ToolStrip();
        this.tsbMoveUp = new System.Windows.Forms.ToolStripButton();
        this.tsbMoveToTop = new System.Windows.Forms.ToolStripButton();
        this.lblTagItems = new System.Windows.Forms.Label();
        this.LVTagItems = new CheckedGroupView();
        this.colTagChar = new CharacterColumnHeader();
        this.colTagCount = new CharacterColumnHeader();
        this.colTagFormula = new CharacterColumnHeader();
        this.tspSubItem = new System.Windows.Forms.ToolStrip();
        this.tsbPaste = new System.Windows.Forms.ToolStripButton();
        this.lblSubItems = new System.Windows.Forms.Label();
        this.LVSubItems = new CharacterListView();
        this.colCodeNumber = new CharacterColumnHeader();
        this.colCodeValue = new CharacterColumnHeader();
        this.colCodeComments = new CharacterColumnHeader();
        this.colCodeSerial = new CharacterColumnHeader();
        this.colCodeEncircled = new CharacterColumnHeader();
        this.colCodeFormula = new CharacterColumnHeader();
        this.lblEmpty = new System.Windows.Forms.Label();
        System.Windows.Forms.ToolStripButton tsbOpen = new System.Windows.Forms.ToolStripButton();
        System.Windows.Forms.ToolStripButton tsbAdd = new System.Windows.Forms.ToolStripButton();
        System.Windows.Forms.ToolStripButton tsbRemoveGroup = new System.Windows.Forms.ToolStripButton();
        System.Windows.Forms.ToolStripButton tsbMerge = new System.Windows.Forms.ToolStripButton();
        System.Windows.Forms.ToolStripButton tsbRemoveItems = new System.Windows.Forms.ToolStripButton();
        this.tspMain.SuspendLayout();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.tspTagItem.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LVTagItems)).BeginInit();
        this.tspSubItem.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LVSubItems)).BeginInit();
        this.SuspendLayout();
        // 
        // tsbOpen
        // 
        tsbOpen.Image = ImageResources.GetImage25();
        tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
        tsbOpen.Name = "tslbOpenDialg";
        tsbOpen.Size = new System.Drawing.Size(87, 22);
        tsbOpen.Text = "打开...";
        // 
        // tsbAdd
        // 
        tsbAdd.Image = ImageResources.GetImage2();
        tsbAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
        tsbAdd.Name = "tslbAdd";
        tsbAdd.Size = new System.Drawing.Size(75, 22);
        tsbAdd.Text = "新建";
        tsbAdd.ToolTipText = "新建规则分组";
        // 
        // tsbRemoveGroup
        // 
        tsbRemoveGroup.Image = ImageResources.GetImage36();
        tsbRemoveGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
        tsbRemoveGroup.Name = "tslbRemove";
        tsbRemoveGroup.Size = new System.Drawing.Size(51, 22);
        tsbRemoveGroup.Text = "删除";
        tsbRemoveGroup.ToolTipText = "删除所选规则";
        // 
        // tsbMerge
        // 
        tsbMerge.Image = ImageResources.GetImage39();
        tsbMerge.ImageTransparentColor = System.Drawing.Color.Magenta;
        tsbMerge.Name = "tslbMergeOpen";
        tsbMerge.Size = new System.Drawing.Size(87, 22);
        tsbMerge.Text = "合并...";
        tsbMerge.ToolTipText = "合并词语转换表";
        // 
        // tsbRemoveItems
        // 
        tsbRemoveItems.Image = ImageResources.GetImage36();
        tsbRemoveItems.ImageTransparentColor = System.Drawing.Color.Magenta;
        tsbRemoveItems.Name = "tslbRemoveItems";
        tsbRemoveItems.Size = new System.Drawing.Size(75, 22);
        tsbRemoveItems.Text = "删除字词";
        tsbRemoveItems.ToolTipText = "删除所选字词";
        // 
        // tslbFind
        // 
        this.tslbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tslbFind.Image = ImageResources.GetImage40();
        this.tslbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tslbFind.Name = "tslbFind";
        this.tslbFind.Size = new System.Drawing.Size(23, 22);
        this.tslbFind.Text = "查找";
        this.tslbFind.ToolTipText = "查找转换规则";
        // 
        // tsbSave
        // 
        this.tsbSave.Enabled = false;
        this.tsbSave.Image = ImageResources.GetImage38();
        this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbSave.Name = "tslbSave";
        this.tsbSave.Size = new System.Drawing.Size(66, 22);
        this.tsbSave.Text = "保存";
        this.tsbSave.ToolTipText = "保存词语转换表";
        // 
        // tspMain
        // 
        this.tspMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsbOpen,
            tsbMerge,
            this.tsbSave,
            this.tssSeparator,
            this.tslSearch,
            this.txtSearch,
            this.tslbFind});
        this.tspMain.Location = new System.Drawing.Point(0, 0);
        this.tspMain.Name = "tspMain";
        this.tspMain.Size = new System.Drawing.Size(643, 25);
        this.tspMain.TabIndex = 0;
        this.tspMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
        // 
        // tssSeparator
        // 
        this.tssSeparator.Name = "tssSeparator";
        this.tssSeparator.Size = new System.Drawing.Size(6, 25);
        // 
        // tslSearch
        // 
        this.tslSearch.Name = "tslSearch";
        this.tslSearch.Size = new System.Drawing.Size(43, 22);
        this.tslSearch.Text = "查找：";
        // 
        // txtSearch
        // 
        this.txtSearch.TextBox.MinimumSize = new System.Drawing.Size(100, 0); // Mono 按文本框的首选宽度（空时为 0）排列工具栏
        this.txtSearch.Name = "txtSearch";
        this.txtSearch.Size = new System.Drawing.Size(100, 25);
        // 
        // splitContainer
        // 
        this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        this.splitContainer.Location = new System.Drawing.Point(0, 25);
        this.splitContainer.Name = "splitContainer";
        // 
        // splitContainer.Panel1
        // 
        this.splitContainer.Panel1.Controls.Add(this.tspTagItem);
        this.splitContainer.Panel1.Controls.Add(this.lblTagItems);
        this.splitContainer.Panel1.Controls.Add(this.LVTagItems);
        // 
        // splitContainer.Panel2
        // 
        this.splitContainer.Panel2.Controls.Add(this.tspSubItem);
        this.splitContainer.Panel2.Controls.Add(this.lblSubItems);
        this.splitContainer.Panel2.Controls.Add(this.LVSubItems);
        this.splitContainer.Panel2.Controls.Add(this.lblEmpty);
        this.splitContainer.Size = new System.Drawing.Size(643, 369);
        this.splitContainer.SplitterDistance = 211;
        this.splitContainer.TabIndex = 1;
        // 
        // tspTagItem
        // 
        this.tspTagItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            tsbAdd,
            this.tsbMoveUp,
            this.tsbMoveToTop,
            tsbRemoveGroup});
        this.tspTagItem.Location = new System.Drawing.Point(0, 0);
        this.tspTagItem.Name = "tspTagItem";
        this.tspTagItem.Size = new System.Drawing.Size(211, 25);
        this.tspTagItem.TabIndex = 4;
        this.tspTagItem.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
        // 
        // tsbMoveUp
        // 
        this.tsbMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbMoveUp.Image = ImageResources.GetImage20();
        this.tsbMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbMoveUp.Name = "tslbMove";
        this.tsbMoveUp.Size = new System.Drawing.Size(23, 22);
        this.tsbMoveUp.Text = "上移";
        // 
        // tsbMoveToTop
        // 
        this.tsbMoveToTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.tsbMoveToTop.Image = ImageResources.GetImage19();
        this.tsbMoveToTop.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbMoveToTop.Name = "tslbMerge";
        this.tsbMoveToTop.Size = new System.Drawing.Size(23, 22);
        this.tsbMoveToTop.Text = "置顶";
        // 
        // lblTagItems
        // 
        this.lblTagItems.AutoSize = true;
        this.lblTagItems.Location = new System.Drawing.Point(10, 31);
        this.lblTagItems.Name = "lblTagItems";
        this.lblTagItems.Size = new System.Drawing.Size(77, 12);
        this.lblTagItems.TabIndex = 3;
        this.lblTagItems.Text = "原字词分组：";
        // 
        // LVTagItems
        // 
        this.LVTagItems.AllColumns.Add(this.colTagChar);
        this.LVTagItems.AllColumns.Add(this.colTagCount);
        this.LVTagItems.AllColumns.Add(this.colTagFormula);
        this.LVTagItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.LVTagItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTagChar,
            this.colTagCount,
            this.colTagFormula});
        this.LVTagItems.FullRowSelect = true;
        this.LVTagItems.GridLines = true;
        this.LVTagItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.LVTagItems.HideSelection = false;
        this.LVTagItems.Location = new System.Drawing.Point(12, 46);
        this.LVTagItems.MultiSelect = false;
        this.LVTagItems.Name = "LVTagItems";
        this.LVTagItems.OwnerDraw = true;
        this.LVTagItems.ShowGroups = false;
        this.LVTagItems.Size = new System.Drawing.Size(196, 311);
        this.LVTagItems.TabIndex = 0;
        this.LVTagItems.UseCompatibleStateImageBehavior = false;
        this.LVTagItems.View = System.Windows.Forms.View.Details;
        this.LVTagItems.VirtualMode = true;
        // 
        // colTagChar
        // 
        this.colTagChar.CellPadding = null;
        this.colTagChar.Text = "分组";
        this.colTagChar.Width = 89;
        // 
        // colTagCount
        // 
        this.colTagCount.CellPadding = null;
        this.colTagCount.Text = "数量";
        // 
        // colTagFormula
        // 
        this.colTagFormula.AspectName = string.Empty;
        this.colTagFormula.CellPadding = null;
        this.colTagFormula.Text = "公式";
        // 
        // tspSubItem
        // 
        this.tspSubItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPaste,
            tsbRemoveItems});
        this.tspSubItem.Location = new System.Drawing.Point(0, 0);
        this.tspSubItem.Name = "tspSubItem";
        this.tspSubItem.Size = new System.Drawing.Size(428, 25);
        this.tspSubItem.TabIndex = 4;
        this.tspSubItem.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnToolStripItemClicked);
        // 
        // tsbPaste
        // 
        this.tsbPaste.Image = ImageResources.GetImage3();
        this.tsbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.tsbPaste.Name = "tslbPastItem";
        this.tsbPaste.Size = new System.Drawing.Size(120, 22);
        this.tsbPaste.Text = "批量添加字词...";
        // 
        // lblSubItems
        // 
        this.lblSubItems.AutoSize = true;
        this.lblSubItems.Location = new System.Drawing.Point(3, 31);
        this.lblSubItems.Name = "lblSubItems";
        this.lblSubItems.Size = new System.Drawing.Size(77, 12);
        this.lblSubItems.TabIndex = 2;
        this.lblSubItems.Text = "转换规则：";
        // 
        // LVSubItems
        // 
        this.LVSubItems.AllColumns.Add(this.colCodeNumber);
        this.LVSubItems.AllColumns.Add(this.colCodeValue);
        this.LVSubItems.AllColumns.Add(this.colCodeComments);
        this.LVSubItems.AllColumns.Add(this.colCodeSerial);
        this.LVSubItems.AllColumns.Add(this.colCodeEncircled);
        this.LVSubItems.AllColumns.Add(this.colCodeFormula);
        this.LVSubItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.LVSubItems.CellEditActivation = CharacterListView.CellEditMode.SingleClick;
        this.LVSubItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCodeNumber,
            this.colCodeValue,
            this.colCodeComments,
            this.colCodeSerial,
            this.colCodeEncircled,
            this.colCodeFormula});
        this.LVSubItems.GridLines = true;
        this.LVSubItems.HideSelection = false;
        this.LVSubItems.Location = new System.Drawing.Point(5, 46);
        this.LVSubItems.Name = "LVSubItems";
        this.LVSubItems.OwnerDraw = true;
        this.LVSubItems.ShowGroups = false;
        this.LVSubItems.Size = new System.Drawing.Size(411, 311);
        this.LVSubItems.TabIndex = 3;
        this.LVSubItems.UseCompatibleStateImageBehavior = false;
        this.LVSubItems.View = System.Windows.Forms.View.Details;
        // 
        // colCodeNumber
        // 
        this.colCodeNumber.CellPadding = null;
        this.colCodeNumber.Groupable = false;
        this.colCodeNumber.Hideable = false;
        this.colCodeNumber.Text = string.Empty;
        this.colCodeNumber.Width = 29;
        // 
        // colCodeValue
        // 
        this.colCodeValue.AspectName = "UsingTag";
        this.colCodeValue.CellPadding = null;
        this.colCodeValue.Text = "规则";
        this.colCodeValue.Width = 137;
        // 
        // colCodeComments
        // 
        this.colCodeComments.AspectName = "WordsComments";
        this.colCodeComments.CellPadding = null;
        this.colCodeComments.Text = "注释";
        this.colCodeComments.Width = 130;
        // 
        // colCodeSerial
        // 
        this.colCodeSerial.AspectName = "SerialNumber";
        this.colCodeSerial.CellPadding = null;
        this.colCodeSerial.CheckBoxes = true;
        this.colCodeSerial.Text = "序号";
        this.colCodeSerial.Width = 82;
        // 
        // colCodeEncircled
        // 
        this.colCodeEncircled.AspectName = "IsEncircled";
        this.colCodeEncircled.CellPadding = null;
        this.colCodeEncircled.CheckBoxes = true;
        this.colCodeEncircled.Text = "圈号";
        // 
        // colCodeFormula
        // 
        this.colCodeFormula.AspectName = "Formula";
        this.colCodeFormula.CellPadding = null;
        this.colCodeFormula.Text = "公式";
        this.colCodeFormula.Width = 100;
        // 
        // lblEmpty
        // 
        this.lblEmpty.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
        this.lblEmpty.Location = new System.Drawing.Point(3, 46);
        this.lblEmpty.Name = "lblEmpty";
        this.lblEmpty.Size = new System.Drawing.Size(413, 311);
        this.lblEmpty.TabIndex = 5;
        this.lblEmpty.Text = "请先在左侧选择一条规则";
        this.lblEmpty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // SymbolEditorForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(643, 394);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.tspMain);
        this.Name = "SymbolEditorForm";
        this.Text = "词语转换表";
        this.Load += new System.EventHandler(this.SymbolEditorForm_Load);
        this.tspMain.ResumeLayout(false);
        this.tspMain.PerformLayout();
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel1.PerformLayout();
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.Panel2.PerformLayout();
        this.splitContainer.ResumeLayout(false);
        this.tspTagItem.ResumeLayout(false);
        this.tspTagItem.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LVTagItems)).EndInit();
        this.tspSubItem.ResumeLayout(false);
        this.tspSubItem.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.LVSubItems)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.ToolStrip tspMain;
    private System.Windows.Forms.SplitContainer splitContainer;
    private CheckedGroupView LVTagItems;
    private CharacterColumnHeader colTagChar;
    private System.Windows.Forms.ToolStripSeparator tssSeparator;
    private System.Windows.Forms.Label lblSubItems;
    private CharacterColumnHeader colCodeValue;
    private CharacterColumnHeader colCodeComments;
    private CharacterColumnHeader colCodeSerial;
    private CharacterColumnHeader colCodeEncircled;
    private CharacterColumnHeader colTagCount;
    private CharacterListView LVSubItems;
    private CharacterColumnHeader colCodeNumber;
    private System.Windows.Forms.Label lblTagItems;
    private System.Windows.Forms.ToolStripLabel tslSearch;
    private System.Windows.Forms.ToolStripTextBox txtSearch;
    private CharacterColumnHeader colCodeFormula;
    private CharacterColumnHeader colTagFormula;
    private System.Windows.Forms.ToolStrip tspTagItem;
    private System.Windows.Forms.ToolStripButton tsbMoveUp;
    private System.Windows.Forms.ToolStripButton tsbMoveToTop;
    private System.Windows.Forms.ToolStrip tspSubItem;
    private System.Windows.Forms.ToolStripButton tsbPaste;
    private System.Windows.Forms.ToolStripButton tsbSave;
    private System.Windows.Forms.Label lblEmpty;
    private System.Windows.Forms.ToolStripButton tslbFind;
}
