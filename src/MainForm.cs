/*
 * Shows one EntryInfo package read through its ArchiveReader: metadata on a general tab, an icon,
 * an HTML preview per file, a list of columns with visibility checkboxes, and optional filters.
 * The package must be set with Package(value) before the form loads, because MainForm_Load reads
 * it at once. Load fills the controls and removes tabs that would be empty. The preview browser is
 * built the first time its tab is selected, and choosing a file in the combo box navigates it.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class MainForm : Form
{
    private WebBrowser previewBrowser;
    private System.ComponentModel.IContainer components;
    private TabPage charactersTab;
    private PictureBox iconPictureBox;
    private CharacterListView charactersListView;
    private CharacterColumnHeader infoColumn;
    private CharacterColumnHeader nameColumn;
    private CharacterColumnHeader enabledColumn;
    private TabControl tabControl;
    private TabPage filtersTab;
    private Label titleLabel;
    private CharacterListView filtersListView;
    private CharacterColumnHeader filterNameColumn;
    private CharacterColumnHeader filterEnabledColumn;
    private CharacterColumnHeader filterValueColumn;
    private TabPage previewTab;
    private GroupBox previewGroupBox;
    private Label previewFileLabel;
    private ComboBox previewFileComboBox;
    private TabPage generalTab;
    private Label pathLabel;
    private Label versionLabel;
    private Label sourceLabel;
    private TextBox descriptionTextBox;
    private Label descriptionLabel;
    private TextBox versionTextBox;
    private TextBox authorTextBox;
    private Label authorLabel;
    private TextBox fullNameTextBox;
    private Label fullNameLabel;
    private TextBox pathTextBox;
    private TextBox sourceTextBox;
    private Label optionLabel;
    private CheckBox optionCheckBox;
    private ContextMenuStrip listContextMenu;
    /// <summary>
    /// The package shown by this form. Every handler reads it through Package(), so it must be set
    /// before Load runs.
    /// </summary>
    private EntryInfo entryInfo;
    
    public MainForm() => InitializeComponent();

    public EntryInfo Package() => entryInfo;

    public void Package(EntryInfo value) => entryInfo = value;

    private void MainForm_Load(object sender, EventArgs e)
    {
        PageContext context = new PageContext();
        context.Host = this;
        // The same reader supplies the details, the path and the feature checks below.
        ArchiveReader reader = Package().Reader();
        context.Details = reader.GetDetails();
        titleLabel.Text = context.Details.Id();
        titleLabel.Font = new Font(SystemFonts.CaptionFont.FontFamily, 18f);
        fullNameTextBox.Text = context.Details.Title();
        descriptionTextBox.Text = context.Details.NotesFirstLine();
        // The first notes line replaces the text, and each later line is appended after a newline.
        // For example, three note lines become three lines in the box.
        foreach (string line in context.Details.NotesOtherLines())
        {
            descriptionTextBox.AppendText(Environment.NewLine);
            descriptionTextBox.AppendText(line);
        }

        authorTextBox.Text = context.Details.Author();
        versionTextBox.Text = context.Details.Version();
        sourceTextBox.Text = context.Details.Source();
        pathTextBox.Text = reader.GetPath();
        optionCheckBox.Checked = Package().IsEnabled();
        // The handler is attached only after Checked is set, so the initial assignment does not
        // call SetEnabled.
        optionCheckBox.CheckedChanged += new EventHandler(OptionCheckBox_CheckedChanged);
        byte[] iconData = Package().Reader().GetDetails().IconData();
        if (CollectionHelper.HasItems<byte>(iconData))
        {
            // The MemoryStream stays open because a Bitmap built from a stream needs that stream
            // for its lifetime. The close handler is registered only here, so only this loaded
            // image is disposed, not the default image set in InitializeComponent.
            iconPictureBox.Image = new Bitmap(new MemoryStream(iconData));
            FormClosed += new FormClosedEventHandler(MainForm_FormClosed);
        }

        // Items are added in the same order as Files(), so the selected index maps straight back
        // to the full file entry when navigating.
        if (context.Details.Files().Count > 0)
            foreach (string file in context.Details.Files())
                previewFileComboBox.Items.Add(Path.GetFileNameWithoutExtension(file));
        else
            tabControl.TabPages.Remove(previewTab);
        ItemBinder<ColumnInfo> nameBinder = new ItemBinder<ColumnInfo>(nameColumn);
        nameBinder.SetValueGetter((column) => column.Name());
        nameBinder.SetKeySelector((column) => column.IsVisible);
        ItemBinder<ColumnInfo> infoBinder = new ItemBinder<ColumnInfo>(infoColumn);
        infoBinder.SetValueGetter((column) => column.Description);
        ItemBinder<ColumnInfo> enabledBinder = new ItemBinder<ColumnInfo>(enabledColumn);
        enabledBinder.SetValueGetter((column) => column.IsVisible);
        enabledBinder.SetSetter((column, value) => column.IsVisible = (bool)value);
        ItemBinder<ItemFilter<bool>> filterBinder = new ItemBinder<ItemFilter<bool>>(filterNameColumn);
        filterBinder.SetValueGetter((filter) => filter.GetName());
        nameColumn.SetGroupNameProvider(new ListItemHandler(context.GetGroupTitle));
        charactersListView.SetItems(context.Details.Columns);
        charactersListView.Sort(nameColumn);
        // The columns tab is removed when the package lists no columns.
        if (context.Details.Columns.Count == 0)
            tabControl.TabPages.Remove(charactersTab);
        // The filters list is filled only when the reader reports Feature.Filters; otherwise its
        // tab is removed.
        if (!reader.HasFeature(Feature.Filters))
            tabControl.TabPages.Remove(filtersTab);
        else
            filtersListView.SetItems(Package().Filters());
        if (reader.HasFeature(Feature.Index))
            Text = Text.Replace(StringTable.Get(1483926761), StringTable.Get(1483926780));
    }

    private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The browser is created once. Setting SelectedIndex afterwards raises
        // PreviewFileComboBox_SelectedIndexChanged, which uses previewBrowser. That is why no file
        // is selected until the browser exists.
        if (tabControl.SelectedTab == previewTab && previewBrowser == null)
        {
            previewBrowser = new WebBrowser();
            previewGroupBox.Controls.Add(previewBrowser);
            previewBrowser.Dock = DockStyle.Fill;
            previewBrowser.IsWebBrowserContextMenuEnabled = false;
            previewBrowser.AllowWebBrowserDrop = false;
            previewBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(PreviewBrowser_DocumentCompleted);
            if (previewFileComboBox.Items.Count > 0)
                previewFileComboBox.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Each time a page finishes loading, a stylesheet from the data directory is added to the
    /// document.
    /// </summary>
    private void PreviewBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) => ElementFactory.AddStyleSheet(previewBrowser.Document, ArchiveReader.DataDirectory + StringTable.Get(1483926723));

    private void PreviewFileComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        EntryDetails details = Package().Reader().GetDetails();
        // The URL is built from the package id and the full entry at the selected index, not from
        // the shortened name shown in the combo box.
        previewBrowser.Navigate(StringTable.Get(1483926739) + details.Id() + StringTable.Get(1483925857) + details.Files()[previewFileComboBox.SelectedIndex]);
    }

    private void ListContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        listContextMenu.Hide();
        string itemName = e.ClickedItem.Name;
        if (itemName != null)
        {
            // Menu items are matched by Name, which InitializeComponent sets from the same string
            // ids. These branches are check all, uncheck all and invert selection.
            if (itemName == StringTable.Get(1483926690))
            {
                foreach (ColumnInfo column in charactersListView.Objects)
                    column.IsVisible = true;
                // Refresh redraws the rows so the checkbox column shows the changed IsVisible
                // values.
                charactersListView.Refresh();
            }
            else if (itemName == StringTable.Get(1483926704))
            {
                foreach (ColumnInfo column in charactersListView.Objects)
                    column.IsVisible = false;
                charactersListView.Refresh();
            }
            else if (itemName == StringTable.Get(1483926670))
            {
                // Inverting changes which rows are selected, not whether columns are visible.
                foreach (ListViewItem item in charactersListView.GetItems())
                    item.Selected = !item.Selected;
            }
        }
    }

    protected override void Dispose(bool disposing) { if (disposing && components != null) components.Dispose(); base.Dispose(disposing); }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        tabControl = new TabControl();
        generalTab = new TabPage();
        optionLabel = new Label();
        optionCheckBox = new CheckBox();
        pathLabel = new Label();
        versionLabel = new Label();
        sourceLabel = new Label();
        descriptionTextBox = new TextBox();
        descriptionLabel = new Label();
        versionTextBox = new TextBox();
        authorTextBox = new TextBox();
        authorLabel = new Label();
        fullNameTextBox = new TextBox();
        fullNameLabel = new Label();
        pathTextBox = new TextBox();
        sourceTextBox = new TextBox();
        previewTab = new TabPage();
        previewGroupBox = new GroupBox();
        previewFileLabel = new Label();
        previewFileComboBox = new ComboBox();
        charactersTab = new TabPage();
        charactersListView = new CharacterListView();
        nameColumn = new CharacterColumnHeader();
        infoColumn = new CharacterColumnHeader();
        enabledColumn = new CharacterColumnHeader();
        listContextMenu = new ContextMenuStrip(components);
        filtersTab = new TabPage();
        filtersListView = new CharacterListView();
        filterNameColumn = new CharacterColumnHeader();
        filterEnabledColumn = new CharacterColumnHeader();
        filterValueColumn = new CharacterColumnHeader();
        titleLabel = new Label();
        iconPictureBox = new PictureBox();
        ToolStripMenuItem uncheckAllItem = new ToolStripMenuItem();
        ToolStripMenuItem checkAllItem = new ToolStripMenuItem();
        ToolStripMenuItem hiddenItem = new ToolStripMenuItem();
        ToolStripMenuItem invertSelectionItem = new ToolStripMenuItem();
        tabControl.SuspendLayout();
        generalTab.SuspendLayout();
        previewTab.SuspendLayout();
        charactersTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)charactersListView).BeginInit();
        listContextMenu.SuspendLayout();
        filtersTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)filtersListView).BeginInit();
        ((System.ComponentModel.ISupportInitialize)iconPictureBox).BeginInit();
        SuspendLayout();

        uncheckAllItem.Image = ImageResources.GetImage53();
        uncheckAllItem.Name = StringTable.Get(1483926704);
        uncheckAllItem.Size = new Size(174, 22);
        uncheckAllItem.Text = StringTable.Get(1483926646);
        uncheckAllItem.ToolTipText = StringTable.Get(1483926605);
        checkAllItem.Image = ImageResources.GetImage42();
        checkAllItem.Name = StringTable.Get(1483926690);
        checkAllItem.Size = new Size(174, 22);
        checkAllItem.Text = StringTable.Get(1483926568);
        checkAllItem.ToolTipText = StringTable.Get(1483926543);
        hiddenItem.Image = ImageResources.GetImage38();
        hiddenItem.Name = StringTable.Get(1483926682);
        hiddenItem.Size = new Size(174, 22);
        hiddenItem.Text = StringTable.Get(1483927018);
        hiddenItem.ToolTipText = StringTable.Get(1483926987);
        hiddenItem.Visible = false;
        invertSelectionItem.Image = ImageResources.GetImage50();
        invertSelectionItem.Name = StringTable.Get(1483926670);
        invertSelectionItem.Size = new Size(174, 22);
        invertSelectionItem.Text = StringTable.Get(1483926972);
        invertSelectionItem.ToolTipText = StringTable.Get(1483926935);

        tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        tabControl.Controls.Add(generalTab);
        tabControl.Controls.Add(previewTab);
        tabControl.Controls.Add(charactersTab);
        tabControl.Controls.Add(filtersTab);
        tabControl.Location = new Point(12, 46);
        tabControl.Name = StringTable.Get(1483926854);
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(523, 269);
        tabControl.TabIndex = 0;
        tabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);
        generalTab.Controls.Add(optionLabel);
        generalTab.Controls.Add(optionCheckBox);
        generalTab.Controls.Add(pathLabel);
        generalTab.Controls.Add(versionLabel);
        generalTab.Controls.Add(sourceLabel);
        generalTab.Controls.Add(descriptionTextBox);
        generalTab.Controls.Add(descriptionLabel);
        generalTab.Controls.Add(versionTextBox);
        generalTab.Controls.Add(authorTextBox);
        generalTab.Controls.Add(authorLabel);
        generalTab.Controls.Add(fullNameTextBox);
        generalTab.Controls.Add(fullNameLabel);
        generalTab.Controls.Add(pathTextBox);
        generalTab.Controls.Add(sourceTextBox);
        generalTab.Location = new Point(4, 22);
        generalTab.Name = StringTable.Get(1483926857);
        generalTab.Padding = new Padding(3);
        generalTab.Size = new Size(515, 243);
        generalTab.TabIndex = 0;
        generalTab.Text = StringTable.Get(1483926873);
        generalTab.UseVisualStyleBackColor = true;
        optionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        optionLabel.AutoSize = true;
        optionLabel.Location = new Point(18, 199);
        optionLabel.Name = StringTable.Get(1483926824);
        optionLabel.Size = new Size(41, 12);
        optionLabel.TabIndex = 12;
        optionLabel.Text = StringTable.Get(1483926845);
        optionCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        optionCheckBox.AutoSize = true;
        optionCheckBox.Location = new Point(65, 200);
        optionCheckBox.Name = StringTable.Get(1483926798);
        optionCheckBox.Size = new Size(96, 16);
        optionCheckBox.TabIndex = 13;
        optionCheckBox.Text = StringTable.Get(1483927270);
        optionCheckBox.UseVisualStyleBackColor = true;
        pathLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        pathLabel.AutoSize = true;
        pathLabel.Location = new Point(18, 172);
        pathLabel.Name = StringTable.Get(1483927285);
        pathLabel.Size = new Size(41, 12);
        pathLabel.TabIndex = 10;
        pathLabel.Text = StringTable.Get(1483927238);
        versionLabel.AutoSize = true;
        versionLabel.Location = new Point(263, 36);
        versionLabel.Name = StringTable.Get(1483927243);
        versionLabel.Size = new Size(41, 12);
        versionLabel.TabIndex = 4;
        versionLabel.Text = StringTable.Get(1483927260);
        sourceLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        sourceLabel.AutoSize = true;
        sourceLabel.Location = new Point(18, 145);
        sourceLabel.Name = StringTable.Get(1483927201);
        sourceLabel.Size = new Size(41, 12);
        sourceLabel.TabIndex = 8;
        sourceLabel.Text = StringTable.Get(1483927218);
        descriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        descriptionTextBox.Location = new Point(65, 60);
        descriptionTextBox.Multiline = true;
        descriptionTextBox.Name = StringTable.Get(1483927175);
        descriptionTextBox.ReadOnly = true;
        descriptionTextBox.ScrollBars = ScrollBars.Vertical;
        descriptionTextBox.Size = new Size(444, 76);
        descriptionTextBox.TabIndex = 7;
        descriptionLabel.AutoSize = true;
        descriptionLabel.Location = new Point(18, 63);
        descriptionLabel.Name = StringTable.Get(1483927185);
        descriptionLabel.Size = new Size(41, 12);
        descriptionLabel.TabIndex = 6;
        descriptionLabel.Text = StringTable.Get(1483926311);
        versionTextBox.Location = new Point(310, 33);
        versionTextBox.Name = StringTable.Get(1483927138);
        versionTextBox.ReadOnly = true;
        versionTextBox.Size = new Size(199, 21);
        versionTextBox.TabIndex = 5;
        authorTextBox.Location = new Point(65, 33);
        authorTextBox.Name = StringTable.Get(1483927167);
        authorTextBox.ReadOnly = true;
        authorTextBox.Size = new Size(192, 21);
        authorTextBox.TabIndex = 3;
        authorLabel.AutoSize = true;
        authorLabel.Location = new Point(18, 36);
        authorLabel.Name = StringTable.Get(1483927117);
        authorLabel.Size = new Size(41, 12);
        authorLabel.TabIndex = 2;
        authorLabel.Text = StringTable.Get(1483926341);
        fullNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        fullNameTextBox.Location = new Point(65, 6);
        fullNameTextBox.Name = StringTable.Get(1483927134);
        fullNameTextBox.ReadOnly = true;
        fullNameTextBox.Size = new Size(444, 21);
        fullNameTextBox.TabIndex = 1;
        fullNameLabel.AutoSize = true;
        fullNameLabel.Location = new Point(6, 9);
        fullNameLabel.Name = StringTable.Get(1483927087);
        fullNameLabel.Size = new Size(53, 12);
        fullNameLabel.TabIndex = 0;
        fullNameLabel.Text = StringTable.Get(1483927088);
        pathTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        pathTextBox.Location = new Point(65, 169);
        pathTextBox.Name = StringTable.Get(1483927043);
        pathTextBox.ReadOnly = true;
        pathTextBox.Size = new Size(444, 21);
        pathTextBox.TabIndex = 11;
        sourceTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        sourceTextBox.Location = new Point(65, 142);
        sourceTextBox.Name = StringTable.Get(1483927070);
        sourceTextBox.ReadOnly = true;
        sourceTextBox.Size = new Size(444, 21);
        sourceTextBox.TabIndex = 9;
        previewTab.Controls.Add(previewGroupBox);
        previewTab.Controls.Add(previewFileLabel);
        previewTab.Controls.Add(previewFileComboBox);
        previewTab.Location = new Point(4, 22);
        previewTab.Name = StringTable.Get(1483927520);
        previewTab.Padding = new Padding(3);
        previewTab.Size = new Size(515, 243);
        previewTab.TabIndex = 3;
        previewTab.Text = StringTable.Get(1483927545);
        previewTab.UseVisualStyleBackColor = true;
        previewGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        previewGroupBox.Location = new Point(8, 32);
        previewGroupBox.Name = StringTable.Get(1483927500);
        previewGroupBox.Size = new Size(501, 206);
        previewGroupBox.TabIndex = 3;
        previewGroupBox.TabStop = false;
        previewGroupBox.Text = StringTable.Get(1483927470);
        previewFileLabel.AutoSize = true;
        previewFileLabel.Location = new Point(6, 9);
        previewFileLabel.Name = StringTable.Get(1483927473);
        previewFileLabel.Size = new Size(65, 12);
        previewFileLabel.TabIndex = 2;
        previewFileLabel.Text = StringTable.Get(1483927426);
        previewFileComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        previewFileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        previewFileComboBox.FormattingEnabled = true;
        previewFileComboBox.Location = new Point(77, 6);
        previewFileComboBox.Name = StringTable.Get(1483927443);
        previewFileComboBox.Size = new Size(432, 20);
        previewFileComboBox.TabIndex = 1;
        previewFileComboBox.SelectedIndexChanged += new EventHandler(PreviewFileComboBox_SelectedIndexChanged);
        charactersTab.Controls.Add(charactersListView);
        charactersTab.Location = new Point(4, 22);
        charactersTab.Name = StringTable.Get(1483927415);
        charactersTab.Padding = new Padding(3);
        charactersTab.Size = new Size(515, 243);
        charactersTab.TabIndex = 1;
        charactersTab.Text = StringTable.Get(1483927364);
        charactersTab.UseVisualStyleBackColor = true;
        charactersListView.AllColumns.Add(nameColumn);
        charactersListView.AllColumns.Add(infoColumn);
        charactersListView.AllColumns.Add(enabledColumn);
        charactersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        charactersListView.CellEditActivation = CharacterListView.CellEditMode.SingleClick;
        charactersListView.Columns.AddRange(new ColumnHeader[] { nameColumn, infoColumn, enabledColumn });
        charactersListView.ContextMenuStrip = listContextMenu;
        charactersListView.Cursor = Cursors.Default;
        charactersListView.FullRowSelect = true; // Mono 只在单击行首文字时引发 MouseClick：整行可点，复选框单击才切换
        charactersListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        charactersListView.Location = new Point(6, 6);
        charactersListView.Name = StringTable.Get(1483927383);
        charactersListView.OwnerDraw = true;
        charactersListView.Size = new Size(503, 232);
        charactersListView.TabIndex = 0;
        charactersListView.UseCompatibleStateImageBehavior = false;
        charactersListView.View = View.Details;
        nameColumn.CellPadding = null;
        nameColumn.IsEditable = false;
        nameColumn.Text = StringTable.Get(1483927335);
        nameColumn.Width = 220;
        infoColumn.CellPadding = null;
        infoColumn.IsEditable = false;
        infoColumn.Text = StringTable.Get(1483927338);
        infoColumn.Width = 124;
        enabledColumn.CellPadding = null;
        enabledColumn.CheckBoxes = true;
        enabledColumn.Text = StringTable.Get(1483927357);
        enabledColumn.Width = 48;
        listContextMenu.Items.AddRange(new ToolStripItem[] { checkAllItem, uncheckAllItem, invertSelectionItem, hiddenItem });
        listContextMenu.Name = StringTable.Get(1483927296);
        listContextMenu.Size = new Size(175, 114);
        listContextMenu.ItemClicked += new ToolStripItemClickedEventHandler(ListContextMenu_ItemClicked);
        filtersTab.Controls.Add(filtersListView);
        filtersTab.Location = new Point(4, 22);
        filtersTab.Name = StringTable.Get(1483927325);
        filtersTab.Padding = new Padding(3);
        filtersTab.Size = new Size(515, 243);
        filtersTab.TabIndex = 2;
        filtersTab.Text = StringTable.Get(1483923689);
        filtersTab.UseVisualStyleBackColor = true;
        filtersListView.AllColumns.Add(filterNameColumn);
        filtersListView.AllColumns.Add(filterEnabledColumn);
        filtersListView.AllColumns.Add(filterValueColumn);
        filtersListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        filtersListView.Columns.AddRange(new ColumnHeader[] { filterNameColumn, filterEnabledColumn, filterValueColumn });
        filtersListView.Cursor = Cursors.Default;
        filtersListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        filtersListView.Location = new Point(6, 6);
        filtersListView.Name = StringTable.Get(1483923706);
        filtersListView.OwnerDraw = true;
        filtersListView.SetShowGroups(false);
        filtersListView.Size = new Size(503, 232);
        filtersListView.TabIndex = 8;
        filtersListView.UseCompatibleStateImageBehavior = false;
        filtersListView.View = View.Details;
        filterNameColumn.CellPadding = null;
        filterNameColumn.IsEditable = false;
        filterNameColumn.Text = StringTable.Get(1483923670);
        filterNameColumn.Width = 220;
        filterEnabledColumn.CellPadding = null;
        filterEnabledColumn.CheckBoxes = true;
        filterEnabledColumn.Text = StringTable.Get(1483927357);
        filterEnabledColumn.Width = 48;
        filterValueColumn.CellPadding = null;
        filterValueColumn.Text = StringTable.Get(1483923677);
        titleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        titleLabel.BackColor = SystemColors.InactiveCaption;
        titleLabel.ForeColor = SystemColors.InactiveCaptionText;
        titleLabel.Location = new Point(50, 12);
        titleLabel.Name = StringTable.Get(1483923616);
        titleLabel.Size = new Size(481, 32);
        titleLabel.TabIndex = 12;
        titleLabel.Text = StringTable.Get(1483923646);
        iconPictureBox.Image = ImageResources.GetImage13();
        iconPictureBox.Location = new Point(12, 12);
        iconPictureBox.Name = StringTable.Get(1483923585);
        iconPictureBox.Size = new Size(32, 32);
        iconPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        iconPictureBox.TabIndex = 11;
        iconPictureBox.TabStop = false;
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(547, 330);
        Controls.Add(titleLabel);
        Controls.Add(tabControl);
        Controls.Add(iconPictureBox);
        MinimumSize = new Size(555, 360);
        Name = StringTable.Get(1483923600);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.Get(1483923575);
        Load += new EventHandler(MainForm_Load);
        tabControl.ResumeLayout(false);
        generalTab.ResumeLayout(false);
        generalTab.PerformLayout();
        previewTab.ResumeLayout(false);
        previewTab.PerformLayout();
        charactersTab.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)charactersListView).EndInit();
        listContextMenu.ResumeLayout(false);
        filtersTab.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)filtersListView).EndInit();
        ((System.ComponentModel.ISupportInitialize)iconPictureBox).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// Writes the enabled state back to the package as soon as the box is toggled.
    /// </summary>
    private void OptionCheckBox_CheckedChanged(object sender, EventArgs e) => Package().SetEnabled(optionCheckBox.Checked);
    /// <summary>
    /// Registered only when Load created a bitmap from the icon data, so the image disposed here is
    /// always that bitmap.
    /// </summary>
    private void MainForm_FormClosed(object sender, FormClosedEventArgs e) => iconPictureBox.Image.Dispose();

    private sealed partial class PageContext
    {
        /// <summary>
        /// Holds the details and the host form for the group-title callback given to nameColumn.
        /// </summary>
        public EntryDetails Details;
        public MainForm Host;
    }
}
