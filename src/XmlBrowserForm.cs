/*
 * Hosts a Windows Forms browser that shows an XML configuration document as a tree of wrapper
 * nodes and config entries, and lets the user create, open, save and edit it. Toolbar buttons and
 * flag menu items carry names that are also keys in the command table, so OnCommandItemClicked
 * routes them through ExecuteCommand to the matching handler. The list view gets its tree
 * behaviour, per-column text and value editing from delegates wired in OnFormLoad. Clicks on the
 * value column open a context menu whose choices write back into the owning XmlElement.
 * RegisterCommands runs only on Load, so ExecuteCommand needs the form to have loaded first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

public sealed class XmlBrowserForm : FormBase
{
	/// <summary>
	/// Maps a command name to its handler; stays null until RegisterCommands runs during Load.
	/// </summary>
	private Dictionary<string, CommandHandler<string, IDocumentNode>> commandHandlers;

	private Dictionary<string, SettingsFormBase> settingsForms = new Dictionary<string, SettingsFormBase>();

	private IContainer components;

	private ImageList imageList;

	private ToolStripPanel toolStripPanel1;

	private ToolStripPanel toolStripPanel2;

	private ToolStripPanel toolStripPanel3;

	private ToolStripPanel toolStripPanel4;

	private ToolStripContentPanel toolStripContentPanel;

	private SplitContainer splitContainer;

	private ToolStrip toolStrip;

	private ToolStripSeparator toolStripSeparator;

	private CheckedGroupView nodeListView;

	private CharacterColumnHeader nameColumn;

	private CharacterColumnHeader valueColumn;

	private RichTextBox descriptionTextBox;

	private ContextMenuStrip flagMenu;

	private ToolStripMenuItem flagOnMenuItem;

	private ToolStripMenuItem flagOffMenuItem;

	private ContextMenuStrip valueMenu;

	/// <summary>
	/// Document element of the current document; null until NewDocument or OpenDocument succeeds,
	/// and every root wrapper built in ReloadDocument reads from it.
	/// </summary>
	private XmlElement rootElement;

	/// <summary>
	/// Last path chosen in a file dialog; SaveDocument offers it as the default file name.
	/// </summary>
	private string fileName;

	/// <summary>
	/// These static fields cache delegates to static methods, so each delegate is created on the
	/// first Load and reused by later form instances.
	/// </summary>
	private static ImageKeyGetter imageKeyGetterCache;

	private static TextProvider nameTextProviderCache;

	private static CheckedGroupView.CanExpandGetter canExpandGetterCache;

	private static CheckedGroupView.ChildrenGetter childrenGetterCache;

	private static EntryFormatter entryFormatterCache;

	public XmlBrowserForm()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Registered handlers take priority. An unregistered name goes to the selected node only if it
	/// is an IContainerNode, which then runs the command and is redrawn. Any other node ignores the
	/// command.
	/// </summary>
	internal void ExecuteCommand(string commandName, IDocumentNode node)
	{
		CommandHandler<string, IDocumentNode> value;
		if (commandHandlers.TryGetValue(commandName, out value))
		{
			value(commandName, node);
			return;
		}
		if (node is IContainerNode containerNode)
		{
			containerNode.RunCommand(commandName);
			nodeListView.RefreshNode(containerNode);
		}
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so every command name must be distinct. Both flag
	/// commands share SetFlag, which tells them apart by name.
	/// </summary>
	private void RegisterCommands()
	{
		Dictionary<string, CommandHandler<string, IDocumentNode>> dictionary = new Dictionary<string, CommandHandler<string, IDocumentNode>>();
		dictionary.Add(StringTable.GetString(1483920629), NewDocument);
		dictionary.Add(StringTable.GetString(1483920632), OpenDocument);
		dictionary.Add(StringTable.GetString(1483928182), SaveDocument);
		dictionary.Add(StringTable.GetString(1483920588), SetFlag);
		dictionary.Add(StringTable.GetString(1483920602), SetFlag);
		commandHandlers = dictionary;
	}

	/// <summary>
	/// Only picks a path and builds an in-memory root. Nothing is written to disk until
	/// SaveDocument runs.
	/// </summary>
	private void NewDocument(string commandName, IDocumentNode node)
	{
		using (SaveFileDialog saveFileDialog = new SaveFileDialog
		{
			DefaultExt = StringTable.GetString(1483920555),
			Filter = StringTable.GetString(1483920574),
			Title = StringTable.GetString(1483920543)
		})
		{
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				XmlDocument xmlDocument = new XmlDocument();
				fileName = saveFileDialog.FileName;
				rootElement = AttributeReader.CreateRootElement(xmlDocument, StringTable.GetString(1483920508));
				ReloadDocument();
			}
		}
	}

	/// <summary>
	/// A load failure shows the message and returns early, so fileName and rootElement keep the
	/// previous document.
	/// </summary>
	private void OpenDocument(string commandName, IDocumentNode node)
	{
		using (OpenFileDialog openFileDialog = new OpenFileDialog
		{
			DefaultExt = StringTable.GetString(1483920555),
			Filter = StringTable.GetString(1483920574),
			Title = StringTable.GetString(1483920449)
		})
		{
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, the load does not fetch external resources such as DTDs or
				// external entities.
				xmlDocument.XmlResolver = null;
				try
				{
					xmlDocument.Load(openFileDialog.FileName);
				}
				catch (Exception ex)
				{
					MessageBoxHelper.ShowError(ex.Message);
					return;
				}
				fileName = openFileDialog.FileName;
				rootElement = xmlDocument.DocumentElement;
				ReloadDocument();
			}
		}
	}

	/// <summary>
	/// The short-circuit means no dialog opens when no document is loaded.
	/// </summary>
	private void SaveDocument(string commandName, IDocumentNode node)
	{
		using (SaveFileDialog saveFileDialog = new SaveFileDialog
		{
			DefaultExt = StringTable.GetString(1483920555),
			Filter = StringTable.GetString(1483920574),
			Title = StringTable.GetString(1483920449),
			FileName = fileName
		})
		{
			if (rootElement != null && saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				fileName = saveFileDialog.FileName;
				XmlWriterSettings settings = new XmlWriterSettings
				{
					Indent = true,
					IndentChars = StringTable.GetString(1483920420),
					CheckCharacters = false
				};
				try
				{
					using (XmlWriter w = XmlWriter.Create(fileName, settings))
					{
						// Saves the whole owner document, not just the root element subtree.
						rootElement.OwnerDocument.Save(w);
					}
				}
				catch (Exception ex)
				{
					MessageBoxHelper.ShowError(ex.Message);
				}
			}
		}
	}

	/// <summary>
	/// Only the first flag command name sets the "on" string; the other name writes the "off"
	/// string. The entry's value lives on the element of its owner in the tree, which is then
	/// refreshed.
	/// </summary>
	private void SetFlag(string commandName, IDocumentNode node)
	{
		bool flag = commandName == StringTable.GetString(1483920588);
		IXmlNodeWrapper owner = nodeListView.GetOwner(node) as IXmlNodeWrapper;
		FlaggedEntry flaggedEntry = node as FlaggedEntry;
		flaggedEntry.SetValue(owner.GetElement(), flag ? StringTable.GetString(1483920437) : StringTable.GetString(1483920428));
		nodeListView.RefreshNode(owner);
	}

	/// <summary>
	/// Disposing the container also releases the image list and both context menus, which were
	/// created with it.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the control tree. The New, Open and Save buttons and both flag menu items use command
	/// keys as their Name, which is how ItemClicked finds their handlers. The first four toolbar
	/// items are the fixed set that OnSelectionChanged keeps.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(XmlBrowserForm));
		ToolStripButton newButton = new System.Windows.Forms.ToolStripButton();
		ToolStripButton openButton = new System.Windows.Forms.ToolStripButton();
		ToolStripButton saveButton = new System.Windows.Forms.ToolStripButton();
		imageList = new System.Windows.Forms.ImageList(components);
		toolStripPanel1 = new System.Windows.Forms.ToolStripPanel();
		toolStripPanel2 = new System.Windows.Forms.ToolStripPanel();
		toolStripPanel3 = new System.Windows.Forms.ToolStripPanel();
		toolStripPanel4 = new System.Windows.Forms.ToolStripPanel();
		toolStripContentPanel = new System.Windows.Forms.ToolStripContentPanel();
		splitContainer = new System.Windows.Forms.SplitContainer();
		toolStrip = new System.Windows.Forms.ToolStrip();
		toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
		nodeListView = new CheckedGroupView();
		nameColumn = new CharacterColumnHeader();
		valueColumn = new CharacterColumnHeader();
		descriptionTextBox = new System.Windows.Forms.RichTextBox();
		flagMenu = new System.Windows.Forms.ContextMenuStrip(components);
		flagOnMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		flagOffMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		valueMenu = new System.Windows.Forms.ContextMenuStrip(components);
		splitContainer.Panel1.SuspendLayout();
		splitContainer.Panel2.SuspendLayout();
		splitContainer.SuspendLayout();
		toolStrip.SuspendLayout();
		((ISupportInitialize)nodeListView).BeginInit();
		flagMenu.SuspendLayout();
		SuspendLayout();
		newButton.Image = ImageResources.GetImage48();
		newButton.ImageTransparentColor = Color.Magenta;
		newButton.Name = StringTable.GetString(1483920629);
		newButton.Size = new System.Drawing.Size(51, 22);
		newButton.Text = StringTable.GetString(1483920443);
		newButton.ToolTipText = StringTable.GetString(1483920398);
		openButton.Image = ImageResources.GetImage25();
		openButton.ImageTransparentColor = Color.Magenta;
		openButton.Name = StringTable.GetString(1483920632);
		openButton.Size = new System.Drawing.Size(76, 22);
		openButton.Text = StringTable.GetString(1483920879);
		openButton.ToolTipText = StringTable.GetString(1483920836);
		saveButton.Image = ImageResources.GetImage38();
		saveButton.ImageTransparentColor = Color.Magenta;
		saveButton.Name = StringTable.GetString(1483928182);
		saveButton.Size = new System.Drawing.Size(75, 22);
		saveButton.Text = StringTable.GetString(1483920861);
		saveButton.ToolTipText = StringTable.GetString(1483920818);
		imageList.ImageStream = componentResourceManager.GetObject(StringTable.GetString(1483920779)) as System.Windows.Forms.ImageListStreamer;
		imageList.TransparentColor = Color.Transparent;
		imageList.Images.SetKeyName(0, StringTable.GetString(1483920748));
		imageList.Images.SetKeyName(1, StringTable.GetString(1483920766));
		imageList.Images.SetKeyName(2, StringTable.GetString(1483920705));
		imageList.Images.SetKeyName(3, StringTable.GetString(1483920730));
		imageList.Images.SetKeyName(4, StringTable.GetString(1483920680));
		imageList.Images.SetKeyName(5, StringTable.GetString(1483920696));
		imageList.Images.SetKeyName(6, StringTable.GetString(1483920653));
		imageList.Images.SetKeyName(7, StringTable.GetString(1483920666));
		imageList.Images.SetKeyName(8, StringTable.GetString(1483926471));
		imageList.Images.SetKeyName(9, StringTable.GetString(1483921128));
		imageList.Images.SetKeyName(10, StringTable.GetString(1483921146));
		imageList.Images.SetKeyName(11, StringTable.GetString(1483921110));
		imageList.Images.SetKeyName(12, StringTable.GetString(1483921114));
		imageList.Images.SetKeyName(13, StringTable.GetString(1483921069));
		imageList.Images.SetKeyName(14, StringTable.GetString(1483921083));
		imageList.Images.SetKeyName(15, StringTable.GetString(1483921038));
		imageList.Images.SetKeyName(16, StringTable.GetString(1483921041));
		imageList.Images.SetKeyName(17, StringTable.GetString(1483920997));
		imageList.Images.SetKeyName(18, StringTable.GetString(1483921020));
		imageList.Images.SetKeyName(19, StringTable.GetString(1483920975));
		imageList.Images.SetKeyName(20, StringTable.GetString(1483920976));
		imageList.Images.SetKeyName(21, StringTable.GetString(1483920935));
		imageList.Images.SetKeyName(22, StringTable.GetString(1483920937));
		imageList.Images.SetKeyName(23, StringTable.GetString(1483920954));
		imageList.Images.SetKeyName(24, StringTable.GetString(1483916104));
		imageList.Images.SetKeyName(25, StringTable.GetString(1483920350));
		toolStripPanel1.Location = new System.Drawing.Point(0, 0);
		toolStripPanel1.Name = StringTable.GetString(1483920917);
		toolStripPanel1.Orientation = Orientation.Horizontal;
		toolStripPanel1.RowMargin = new Padding(3, 0, 0, 0);
		toolStripPanel1.Size = new System.Drawing.Size(0, 0);
		toolStripPanel2.Location = new System.Drawing.Point(0, 0);
		toolStripPanel2.Name = StringTable.GetString(1483921384);
		toolStripPanel2.Orientation = Orientation.Horizontal;
		toolStripPanel2.RowMargin = new Padding(3, 0, 0, 0);
		toolStripPanel2.Size = new System.Drawing.Size(0, 0);
		toolStripPanel3.Location = new System.Drawing.Point(0, 0);
		toolStripPanel3.Name = StringTable.GetString(1483921344);
		toolStripPanel3.Orientation = Orientation.Horizontal;
		toolStripPanel3.RowMargin = new Padding(3, 0, 0, 0);
		toolStripPanel3.Size = new System.Drawing.Size(0, 0);
		toolStripPanel4.Location = new System.Drawing.Point(0, 0);
		toolStripPanel4.Name = StringTable.GetString(1483921318);
		toolStripPanel4.Orientation = Orientation.Horizontal;
		toolStripPanel4.RowMargin = new Padding(3, 0, 0, 0);
		toolStripPanel4.Size = new System.Drawing.Size(0, 0);
		toolStripContentPanel.Size = new System.Drawing.Size(630, 365);
		splitContainer.Dock = DockStyle.Fill;
		splitContainer.FixedPanel = FixedPanel.Panel2;
		splitContainer.Location = new System.Drawing.Point(0, 0);
		splitContainer.Name = StringTable.GetString(1483921343);
		splitContainer.Orientation = Orientation.Horizontal;
		splitContainer.Panel1.Controls.Add(toolStrip);
		splitContainer.Panel1.Controls.Add(nodeListView);
		splitContainer.Panel2.Controls.Add(descriptionTextBox);
		splitContainer.Size = new System.Drawing.Size(630, 365);
		splitContainer.SplitterDistance = 259;
		splitContainer.TabIndex = 1;
		toolStrip.Items.AddRange(new ToolStripItem[4]
		{
			newButton,
			openButton,
			saveButton,
			toolStripSeparator
		});
		toolStrip.Location = new System.Drawing.Point(0, 0);
		toolStrip.Name = StringTable.GetString(1483920269);
		toolStrip.Size = new System.Drawing.Size(630, 25);
		toolStrip.TabIndex = 0;
		toolStrip.ItemClicked += OnCommandItemClicked;
		toolStripSeparator.Name = StringTable.GetString(1483929714);
		toolStripSeparator.Size = new System.Drawing.Size(6, 25);
		nodeListView.AllColumns.Add(nameColumn);
		nodeListView.AllColumns.Add(valueColumn);
		nodeListView.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		nodeListView.GetColumns().AddRange(new ColumnHeader[2]
		{
			nameColumn,
			valueColumn
		});
		nodeListView.Location = new System.Drawing.Point(0, 25);
		nodeListView.Name = StringTable.GetString(1483921289);
		nodeListView.OwnerDraw = true;
		nodeListView.SetShowGroups(false);
		nodeListView.Size = new System.Drawing.Size(630, 234);
		nodeListView.SetSmallImageList(imageList);
		nodeListView.TabIndex = 0;
		nodeListView.UseCompatibleStateImageBehavior = false;
		nodeListView.SetView(View.Details);
		nodeListView.VirtualMode = true;
		nameColumn.CellPadding = null;
		nameColumn.Text = StringTable.GetString(1483921254);
		nameColumn.SetWidth(291);
		valueColumn.CellPadding = null;
		valueColumn.Text = StringTable.GetString(1483921257);
		valueColumn.SetWidth(300);
		descriptionTextBox.DetectUrls = false;
		descriptionTextBox.Dock = DockStyle.Fill;
		descriptionTextBox.Location = new System.Drawing.Point(0, 0);
		descriptionTextBox.Name = StringTable.GetString(1483927175);
		descriptionTextBox.ReadOnly = true;
		descriptionTextBox.Size = new System.Drawing.Size(630, 102);
		descriptionTextBox.TabIndex = 0;
		descriptionTextBox.Text = string.Empty;
		flagMenu.Items.AddRange(new ToolStripItem[2]
		{
			flagOnMenuItem,
			flagOffMenuItem
		});
		flagMenu.Name = StringTable.GetString(1483921274);
		flagMenu.Size = new System.Drawing.Size(101, 48);
		flagMenu.ItemClicked += OnCommandItemClicked;
		flagOnMenuItem.Image = ImageResources.GetImage42();
		flagOnMenuItem.Name = StringTable.GetString(1483920588);
		flagOnMenuItem.Size = new System.Drawing.Size(100, 22);
		flagOnMenuItem.Text = StringTable.GetString(1483921240);
		flagOffMenuItem.Image = ImageResources.GetImage53();
		flagOffMenuItem.Name = StringTable.GetString(1483920602);
		flagOffMenuItem.Size = new System.Drawing.Size(100, 22);
		flagOffMenuItem.Text = StringTable.GetString(1483921193);
		valueMenu.Name = StringTable.GetString(1483921158);
		valueMenu.Size = new System.Drawing.Size(153, 26);
		valueMenu.ItemClicked += OnValueMenuItemClicked;
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(630, 365);
		base.Controls.Add(splitContainer);
		base.Name = StringTable.GetString(1483909351);
		base.Text = StringTable.GetString(1483909364);
		base.Load += OnFormLoad;
		splitContainer.Panel1.ResumeLayout(performLayout: false);
		splitContainer.Panel1.PerformLayout();
		splitContainer.Panel2.ResumeLayout(performLayout: false);
		splitContainer.ResumeLayout(performLayout: false);
		toolStrip.ResumeLayout(performLayout: false);
		toolStrip.PerformLayout();
		((ISupportInitialize)nodeListView).EndInit();
		flagMenu.ResumeLayout(performLayout: false);
		ResumeLayout(performLayout: false);
	}

	/// <summary>
	/// Setting MinimumSize to the current Size stops the form from shrinking below its designed
	/// size. The list stays disabled until ReloadDocument has given it roots.
	/// </summary>
	private void OnFormLoad(object sender, EventArgs e)
	{
		ControlBinder.SetIcon(this, ImageResources.GetImage9());
		MinimumSize = Size;
		RegisterCommands();
		nodeListView.Enabled = false;
		nodeListView.MultiSelect = false;
		nodeListView.FullRowSelect = true;
		nodeListView.SetDisplayMode(CharacterListView.DisplayMode.Tree);
		nodeListView.SetCellClickHandler(OnCellClick);
		nodeListView.SelectedIndexChanged += OnSelectionChanged;
		nameColumn.SetImageGetter(imageKeyGetterCache ?? (imageKeyGetterCache = GetImageKey));
		nameColumn.SetTextProvider(nameTextProviderCache ?? (nameTextProviderCache = GetDisplayText));
		valueColumn.SetTextProvider(GetValueText);
		valueColumn.SetValueSetter(SetValueText);
		nodeListView.SetCanExpandGetter(canExpandGetterCache ?? (canExpandGetterCache = CanExpand));
		nodeListView.SetChildrenGetter(childrenGetterCache ?? (childrenGetterCache = GetChildren));
		nodeListView.SetItemFormatter(entryFormatterCache ?? (entryFormatterCache = FormatEntry));
	}

	private void OnCommandItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		ExecuteCommand(e.ClickedItem.Name, nodeListView.GetSelectedObject() as IDocumentNode);
	}

	/// <summary>
	/// Disposes and clears every held settings form before replacing the six top-level wrappers,
	/// all built over the same rootElement.
	/// </summary>
	private void ReloadDocument()
	{
		foreach (KeyValuePair<string, SettingsFormBase> item in settingsForms)
		{
			item.Value.Dispose();
		}
		settingsForms.Clear();
		IXmlNodeWrapper[] roots = new IXmlNodeWrapper[6]
		{
			new ProjectNode(rootElement),
			new ColorListNode(rootElement),
			new ColumnListNode(rootElement),
			new SourceListNode(rootElement),
			new ElementListNode(rootElement),
			new TemplateListNode(rootElement)
		};
		nodeListView.SetRoots(roots);
		nodeListView.Enabled = true;
	}

	/// <summary>
	/// Returns true when a menu was shown. OnCellClick stores that in e.Cancel, so a shown menu
	/// cancels the click and false leaves it uncancelled. Each menu's Tag records the entry being
	/// edited for the click handler.
	/// </summary>
	private bool ShowEntryMenu(IXmlNodeWrapper owner, ConfigEntry entry, Rectangle bounds)
	{
		if (entry is FlaggedEntry flaggedEntry)
		{
			flagMenu.Show(nodeListView, bounds.Location.X, bounds.Location.Y + bounds.Height);
			flagMenu.Tag = flaggedEntry;
			return true;
		}
		if (entry is IEditableValue editableValue)
		{
			ToolStripItemCollection items = valueMenu.Items;
			MessageBoxHelper.ClearItems(items);
			string text = editableValue.GetValue(owner.GetElement());
			int num = 0;
			// Kinds not listed here add no items.
			switch (editableValue.GetKind())
			{
			case EntryKind.Boolean_Value:
			{
				// A non-numeric value parses to 0, and positions start at 1, so such a value can
				// only match by attribute. Example: text "2" checks the second listed element.
				int num3 = ValueConverter.ParseIntOrDefault(text, 0);
				foreach (XmlElement xmlElement2 in rootElement.SelectNodes(StringTable.GetString(1483909335)))
				{
					string attribute2 = xmlElement2.GetAttribute(StringTable.GetString(1483921083));
					string[] obj5 = new string[6]
					{
						ValueConverter.FormatInt(++num),
						StringTable.GetString(1483909282),
						xmlElement2.GetAttribute(StringTable.GetString(1483921069)),
						StringTable.GetString(1483909291),
						attribute2,
						StringTable.GetString(1483909296)
					};
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(string.Concat(obj5));
					toolStripMenuItem.Tag = attribute2;
					toolStripMenuItem.Checked = (num == num3 || attribute2 == text);
					items.Add(toolStripMenuItem);
				}
				break;
			}
			case EntryKind.Only_Values:
			{
				// The value is a list split on commas and semicolons, and an item is checked when
				// its attribute or its 1-based position appears in it. Example: "1;x" checks the
				// first item and any item whose attribute is x.
				string[] array = text.Split(',', ';');
				foreach (XmlElement xmlElement in rootElement.SelectNodes(StringTable.GetString(1483909335)))
				{
					string attribute = xmlElement.GetAttribute(StringTable.GetString(1483921083));
					string[] obj2 = new string[6]
					{
						ValueConverter.FormatInt(++num),
						StringTable.GetString(1483909282),
						xmlElement.GetAttribute(StringTable.GetString(1483921069)),
						StringTable.GetString(1483909291),
						attribute,
						StringTable.GetString(1483909296)
					};
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(string.Concat(obj2));
					toolStripMenuItem.Tag = attribute;
					toolStripMenuItem.Checked = (Array.IndexOf(array, attribute) != -1 || Array.IndexOf(array, ValueConverter.FormatInt(num)) != -1);
					items.Add(toolStripMenuItem);
				}
				break;
			}
			case EntryKind.WebColor_Value:
				foreach (XmlElement xmlElement3 in rootElement.SelectNodes(StringTable.GetString(1483909304)))
				{
					string attribute3 = xmlElement3.GetAttribute(StringTable.GetString(1483921083));
					string[] obj7 = new string[6]
					{
						ValueConverter.FormatInt(++num),
						StringTable.GetString(1483909282),
						xmlElement3.GetAttribute(StringTable.GetString(1483921069)),
						StringTable.GetString(1483909291),
						attribute3,
						StringTable.GetString(1483909296)
					};
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(string.Concat(obj7));
					toolStripMenuItem.Tag = attribute3;
					toolStripMenuItem.Checked = (attribute3 == text);
					items.Add(toolStripMenuItem);
				}
				break;
			case EntryKind.Natural_Number:
				// This first choice carries a null Tag, which OnValueMenuItemClicked passes to
				// SetValue as is.
				items.Add(new ToolStripMenuItem(StringTable.GetString(1483909278))
				{
					Tag = null
				});
				items.Add(new ToolStripMenuItem(StringTable.GetString(1483909217))
				{
					Tag = StringTable.GetString(1483909188)
				});
				items.Add(new ToolStripMenuItem(StringTable.GetString(1483909194))
				{
					Tag = StringTable.GetString(1483909167)
				});
				AddCommonValueItems(items);
				break;
			case EntryKind.Rational_Number:
				AddCommonValueItems(items);
				break;
			}
			valueMenu.Show(nodeListView, bounds.Location.X, bounds.Location.Y + bounds.Height);
			valueMenu.Tag = editableValue;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Appends the three choices shared by Natural_Number and Rational_Number entries.
	/// </summary>
	private static void AddCommonValueItems(ToolStripItemCollection items)
	{
		items.Add(new ToolStripMenuItem(StringTable.GetString(1483909171))
		{
			Tag = StringTable.GetString(1483909138)
		});
		items.Add(new ToolStripMenuItem(StringTable.GetString(1483909604))
		{
			Tag = StringTable.GetString(1483909625)
		});
		items.Add(new ToolStripMenuItem(StringTable.GetString(1483916686))
		{
			Tag = StringTable.GetString(1483916686)
		});
	}

	/// <summary>
	/// The owner menu's Tag is the entry stored by ShowEntryMenu. A selected wrapper row edits its
	/// own value entry; otherwise the view is asked for the entry's owner.
	/// </summary>
	private void OnValueMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		object tag = e.ClickedItem.Owner.Tag;
		object obj = ((!(nodeListView.GetSelectedObject() is IXmlNodeWrapper)) ? nodeListView.GetOwner(tag) : (nodeListView.GetSelectedObject() as IXmlNodeWrapper));
		XmlElement xmlElement = (obj as IXmlNodeWrapper).GetElement();
		if (tag is IEditableValue editableValue)
		{
			switch (editableValue.GetKind())
			{
			case EntryKind.Boolean_Value:
			case EntryKind.WebColor_Value:
			case EntryKind.Natural_Number:
			case EntryKind.Rational_Number:
				editableValue.SetValue(xmlElement, e.ClickedItem.Tag as string);
				break;
			case EntryKind.Only_Values:
			{
				List<string> list = new List<string>();
				foreach (ToolStripMenuItem item in e.ClickedItem.Owner.Items)
				{
					// Checked still holds the state set when the menu was built, so the XOR flips
					// only the clicked item. Example: A checked and B unchecked; clicking B gives
					// [A, B], while clicking A gives an empty list.
					if (item.Checked ^ (item == e.ClickedItem))
					{
						list.Add(item.Tag as string);
					}
				}
				editableValue.SetValue(xmlElement, string.Join(StringTable.GetString(1483919934), list.ToArray()));
				break;
			}
			}
		}
		nodeListView.RefreshNode(obj);
	}

	/// <summary>
	/// Only the value column responds to clicks. SubItems[1] is that column's cell, and the menu
	/// appears just below it.
	/// </summary>
	private void OnCellClick(object sender, CellClickEventArgs e)
	{
		if (e.GetColumn() != valueColumn)
		{
			e.Cancel = true;
			return;
		}
		Rectangle bounds = e.GetItem().SubItems[1].Bounds;
		if (e.GetRowObject() is ConfigEntry configEntry)
		{
			e.Cancel = ShowEntryMenu(nodeListView.GetOwner(configEntry) as IXmlNodeWrapper, configEntry, bounds);
			return;
		}
		// A wrapper row without its own value entry has nothing to edit, so the click is
		// cancelled.
		if (!(e.GetRowObject() is IXmlNodeWrapper wrapper) || wrapper.GetValueEntry() == null)
		{
			e.Cancel = true;
			return;
		}
		e.Cancel = ShowEntryMenu(wrapper, wrapper.GetValueEntry(), bounds);
	}

	/// <summary>
	/// The first four toolbar items stay in place. Container-specific command buttons are then
	/// rebuilt for the new selection, and their Name lets ExecuteCommand fall through to
	/// RunCommand.
	/// </summary>
	private void OnSelectionChanged(object sender, EventArgs e)
	{
		IDocumentNode node = ListViewSelection.GetSelectedObject(nodeListView) as IDocumentNode;
		if (node != null)
		{
			descriptionTextBox.Text = node.Description();
		}
		ToolStripItemCollection items = toolStrip.Items;
		MessageBoxHelper.TrimItems(items, 4);
		if (node is IContainerNode containerNode)
		{
			foreach (CommandInfo item in containerNode.GetCommands())
			{
				items.Add(new ToolStripButton(item.GetText(), ImageResources.GetResourceManager().GetObject(item.GetName()) as Bitmap)
				{
					Name = item.GetName()
				});
			}
		}
	}

	private static object GetImageKey(object row)
	{
		if (!(row is IDocumentNode node))
		{
			return null;
		}
		return node.ImageKey();
	}

	/// <summary>
	/// Rows that are not document nodes are treated as XmlElement and labelled with the element
	/// name.
	/// </summary>
	private static object GetDisplayText(object row)
	{
		if (!(row is IDocumentNode node))
		{
			return (row as XmlElement).Name;
		}
		return node.DisplayLabel();
	}

	/// <summary>
	/// A config entry stores its value on the element of its owner in the tree, not on itself.
	/// </summary>
	private object GetValueText(object row)
	{
		if (row is ConfigEntry configEntry)
		{
			IXmlNodeWrapper owner = nodeListView.GetOwner(configEntry) as IXmlNodeWrapper;
			return configEntry.GetValue(owner.GetElement());
		}
		if (row is IXmlNodeWrapper wrapper && wrapper.GetValueEntry() != null)
		{
			return wrapper.GetValueEntry().GetValue(wrapper.GetElement());
		}
		return null;
	}

	/// <summary>
	/// A failure from SetValue is reported in a message box instead of propagating out of the edit.
	/// </summary>
	private void SetValueText(object row, object value)
	{
		if (row is ConfigEntry configEntry)
		{
			IXmlNodeWrapper owner = nodeListView.GetOwner(configEntry) as IXmlNodeWrapper;
			try
			{
				configEntry.SetValue(owner.GetElement(), value as string);
				return;
			}
			catch (Exception ex)
			{
				MessageBoxHelper.ShowError(ex.Message);
				return;
			}
		}
		if (row is IXmlNodeWrapper wrapper && wrapper.GetValueEntry() != null)
		{
			try
			{
				wrapper.GetValueEntry().SetValue(wrapper.GetElement(), value as string);
			}
			catch (Exception ex)
			{
				MessageBoxHelper.ShowError(ex.Message);
			}
		}
	}

	private static bool CanExpand(object row)
	{
		if (row is IXmlNodeWrapper wrapper)
		{
			return wrapper.HasChildren();
		}
		return false;
	}

	/// <summary>
	/// Non-wrapper rows return null; CanExpand already reports false for them.
	/// </summary>
	private static System.Collections.IEnumerable GetChildren(object row)
	{
		if (row is IXmlNodeWrapper wrapper)
		{
			return wrapper.Children();
		}
		return null;
	}

	/// <summary>
	/// Config entry rows are drawn in dark blue; other rows keep the default colour.
	/// </summary>
	private static void FormatEntry(ListEntry entry)
	{
		if (entry.GetRowObject() is ConfigEntry)
		{
			entry.ForeColor = Color.DarkBlue;
		}
	}
}
