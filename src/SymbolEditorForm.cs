/*
 * Edits a table of symbol groups. The left tree LVTagItems shows each SymbolGroup with its
 * SymbolEntry children, and the right list LVSubItems shows the SymbolCode rows of the selected
 * entry for in-cell editing. Every toolbar click arrives in OnToolStripItemClicked and is
 * dispatched by the item's Name. The selection handler keeps _cursubitem in step with the tree,
 * and the move, remove and add actions read that field. _noTrigerIndexChanged mutes panel
 * refreshes while rows are being moved. _isDirty drives the Save button and the close prompt.
 * SetFilePath must run before the form loads, so that Load can open that file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

public sealed partial class SymbolEditorForm : FormBase {
    #region Init

    /// <summary>
    /// TTags() with no argument is used as the path of the table in use (it is the copy target and
    /// the save target), while TTags(list) hands a group list to it.
    /// </summary>
    private CharacterMap _engine;
    private string _filepath;
    /// <summary>
    /// After Open this is the same list object bound as LVTagItems.DataSource, so adds, moves and
    /// removes change the data directly.
    /// </summary>
    private List<CharacterMap.SymbolGroup> _ttags = new List<CharacterMap.SymbolGroup>();
    private CharacterMap.SymbolGroup _curitem;
    /// <summary>
    /// The entry selected in the tree, or null when a group or nothing is selected; MoveUp,
    /// MoveToTop and RemoveSubTags use it to decide whether to act on an entry or on its whole
    /// group.
    /// </summary>
    private CharacterMap.SymbolEntry _cursubitem;
    /// <summary>
    /// Set only for the span of a move, so that reselecting the moved row updates the current-item
    /// fields but does not rebind LVSubItems or toggle the panels.
    /// </summary>
    private Boolean _noTrigerIndexChanged;
    /// <summary>
    /// Unsaved-change flag; it is written only through the one-argument dirtyForm.
    /// </summary>
    private Boolean _isDirty;

    public SymbolEditorForm() {
        InitializeComponent();
    }

    /// <summary>
    /// Only this constructor sets _engine, which SetFilePath, Open, save and merge all call into.
    /// </summary>
    public SymbolEditorForm(CharacterMap eng) : this()
        => _engine = eng;

    private void SymbolEditorForm_Load(Object sender, EventArgs e) {
        ControlBinder.SetIcon(this, ImageResources.GetImage3());
        // The designer size becomes the floor, so the form cannot shrink below its laid-out
        // controls.
        MinimumSize = this.Size;
        //=================ListView========================
        //LVTagItems
        LVTagItems.SetCanExpandGetter(new CheckedGroupView.CanExpandGetter(IsCallByTagItems));
        // Together with the can-expand getter above, only groups expand, and their TagItems supply
        // the child rows.
        LVTagItems.SetChildrenGetter(new CheckedGroupView.ChildrenGetter(DataSourceByTagItems));
        // Both lists take their font size from the application options and keep the designer's
        // font family.
        LVTagItems.Font = new System.Drawing.Font(LVTagItems.Font.FontFamily,
            (float)GetApplication().GetOptions().GetFontSize());
        LVTagItems.SelectedIndexChanged += LVTagItems_SelectedIndexChanged;
        // The three tree columns show the tag character, the child count and the formula; only the
        // formula column has a setter.
        colTagChar.SetTextProvider(LVTagItems_Tag);
        colTagCount.SetTextProvider(LVTagItems_Value);
        colTagFormula.SetTextProvider(LVTagItems_Serial);
        colTagFormula.SetValueSetter(LVTagItems_Serial);
        //LVSubItems
        var valueBinder = new ItemBinder<CharacterMap.SymbolCode>(colCodeValue);
        // Each binder pairs a right-list column with a getter and a setter; the setters below mark
        // the form dirty when an edit changes a value.
        valueBinder.SetValueGetter(LVSubItems_Value);
        valueBinder.SetSetter(LVSubItems_Value);
        var commentsBinder = new ItemBinder<CharacterMap.SymbolCode>(colCodeComments);
        commentsBinder.SetValueGetter(LVSubItems_WordsComments);
        commentsBinder.SetSetter(LVSubItems_WordsComments);
        var serialBinder = new ItemBinder<CharacterMap.SymbolCode>(colCodeSerial);
        serialBinder.SetValueGetter(LVSubItems_Serial);
        serialBinder.SetSetter(LVSubItems_Serial);
        var encircledBinder = new ItemBinder<CharacterMap.SymbolCode>(colCodeEncircled);
        encircledBinder.SetValueGetter(LVSubItems_IsEncircled);
        encircledBinder.SetSetter(LVSubItems_IsEncircled);
        var formulaBinder = new ItemBinder<CharacterMap.SymbolCode>(colCodeFormula);
        formulaBinder.SetValueGetter(LVSubItems_Formula);
        formulaBinder.SetSetter(LVSubItems_Formula);
        LVSubItems.Font = new System.Drawing.Font(LVSubItems.Font.FontFamily,
            (float)GetApplication().GetOptions().GetFontSize());
        //=================================================
        //========Initialization Form and some========
        dirtyForm(false, false);
        // Fills the number column on each row as it is formatted.
        LVSubItems.FormatRow += LVSubItems_LVSubItems_Nums;
        LVSubItems.GotFocus += LVSubItems_GotFocus;
        txtSearch.KeyDown += TxtSearch_KeyDown;
        FormClosing += SymbolEditorForm_FormClosing; 
        //=============================================
        if (File.Exists(_filepath)) {
            // File.Exists returns false for null, so if SetFilePath was never called nothing is
            // opened.
            Open(_filepath);
        }
    }

    /// <summary>
    /// 设定并读入转换器使用的词语转换表，窗口显示时打开它
    /// </summary>
    /// <param name="path">Filepath</param>
    internal void SetFilePath(string path) {
        // The engine loads the file only if it exists, but the path is stored either way; Load
        // then opens it again through Open to fill the views.
        if (File.Exists(path)) {
            _engine.Load(path);
        }
        _filepath = path;
    }

    #endregion

    #region Open_Save

    /// <summary>
    /// Open file
    /// </summary>
    /// <param name="path">Filepath</param>
    internal void Open(string path) {
        try {
            // The file is read into a fresh list, which replaces both the engine's list and
            // _ttags.
            var lst = CharacterMap.SymbolGroup.Deserialize(path);
            _engine.TTags(lst);
            _filepath = path;
            // Keeps the title up to the full-width colon and appends the file name, so "词语转换表"
            // becomes "词语转换表：name"; opening another file replaces that suffix instead of stacking
            // a second one.
            Text = Text.Split('：')[0] + "：" + Path.GetFileNameWithoutExtension(_filepath);
            LVTagItems.DataSource = _ttags = lst;
            // Clears the selection and the right list, because the previous entry's codes belong
            // to the old list.
            LVTagItems.SelectedObject = null;
            LVSubItems.DataSource = null;
            // Saving always writes to the engine's path, not the opened file. If the user declines
            // to copy the file over that path, the form is marked dirty so Save stays enabled for
            // writing this list there.
            if (FileHelper.PathEquals(path, _engine.TTags())) {
                dirtyForm(false);
            } else if (MessageBoxHelper.Ask("是否将此文件设为当前使用的词语转换表？")) {
                File.Copy(path, _engine.TTags(), true);
                dirtyForm(false);
            } else {
                dirtyForm(true);
            }
        } catch (Exception ex) {
            MessageBoxHelper.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Yields null when the focused row is a group rather than an entry.
    /// </summary>
    private CharacterMap.SymbolEntry GetCurrentEntry()
        => LVTagItems.GetModelObject(ListViewSelection.GetFocusedIndex(LVTagItems)) as CharacterMap.SymbolEntry;

    private CharacterMap.SymbolGroup GetCurrentGroup() {
        object item = LVTagItems.GetModelObject(ListViewSelection.GetFocusedIndex(LVTagItems));
        // If the focused row is a group it is returned as is; if it is an entry, its owner in the
        // tree is returned.
        return item as CharacterMap.SymbolGroup ?? LVTagItems.GetOwner(item) as CharacterMap.SymbolGroup;
    }

    /// <summary>
    /// Show or hide the rule panel and switch the group buttons
    /// </summary>
    private void dirtyForm(Boolean t, Boolean v) {
        // Hiding LVSubItems reveals lblEmpty, which covers the same area. This overload leaves
        // _isDirty untouched.
        tspSubItem.Enabled = LVSubItems.Visible = t;
        tsbMoveToTop.Enabled = tsbMoveUp.Enabled = v;
    }

    /// <summary>
    /// Sets only the dirty state and the Save button, not the panels.
    /// </summary>
    private void dirtyForm(Boolean t) {
        _isDirty = t;
        tsbSave.Enabled = _isDirty;
    }

    #endregion

    #region button

    /// <summary>
    /// anybutton
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnToolStripItemClicked(object sender, ToolStripItemClickedEventArgs e) {
        // These strings match the designer's Name values, not the field names. For example,
        // tsbMoveToTop is named "tslbMerge", so ms triggers MoveToTop, and the merge-file button
        // is "tslbMergeOpen". Renaming an item in the designer disconnects its case here.
        const string ts = "tslbMove";
        const string ms = "tslbMerge";
        const string yf = "tslbOpenDialg";
        const string ym = "tslbMergeOpen";
        const string hy = "tslbSave";
        const string sv = "tslbPastItem";
        const string bf = "tslbFind";
        const string rm = "tslbRemove";
        const string ad = "tslbAdd";
        const string ri = "tslbRemoveItems";

        // One handler serves all three tool strips; unmatched names fall through with no action.
        switch (e.ClickedItem.Name) {
            case ad: AddTagItem(); break;
            case ts: MoveUp(); break;
            case ms: MoveToTop(); break;
            case yf:
            using (var ofd = new OpenFileDialog()) {
                ofd.Title = "打开词语转换表";
                ofd.DefaultExt = ".tpt";
                ofd.Filter = "Ixmelor SuperFactory Table|*.tpt";
                if (ofd.ShowDialog() != DialogResult.OK) {
                    return;
                }

                Open(ofd.FileName);
            }

            break;
            case ym:
            using (var ofd = new OpenFileDialog()) {
                ofd.Title = "选择需要合并的词语转换表";
                ofd.DefaultExt = ".tpt";
                ofd.Filter = "Ixmelor SuperFactory Table|*.tpt";
                if (ofd.ShowDialog() != DialogResult.OK) {
                    return;
                }

                try {
                    // The chosen file is read into the existing _ttags list rather than a new one.
                    CharacterMap.SymbolGroup.Deserialize(ofd.FileName, _ttags);
                    _engine.TTags(_ttags);
                    // A merge writes the combined list straight to the table in use and clears the
                    // dirty flag, so it needs no separate Save.
                    CharacterMap.SymbolGroup.Serialize(_engine.TTags(), _ttags);
                    LVTagItems.DataSource = _ttags;
                    dirtyForm(false);
                } catch (Exception ex) {
                    MessageBoxHelper.ShowError(ex.Message);
                }
            }

            break;
            case hy:
            try {
                // The file is written first; only if that succeeds is the list handed to the
                // engine and the form marked clean.
                CharacterMap.SymbolGroup.Serialize(_engine.TTags(), _ttags);
                _engine.TTags(_ttags);
                dirtyForm(false);
            } catch (Exception ex) {
                MessageBoxHelper.ShowError(ex.Message);
            }

            break;
            case sv: AddSubTags(); break;
            case bf: SearchSubItem(); break;
            // Removes the selected entry, or the whole group; see RemoveSubTags.
            case rm: RemoveSubTags(); break;
            case ri: RemoveSubTagsItem(); break;
        }
    }

    /// <summary>
    /// Newly add a group of rules
    /// </summary>
    private void AddTagItem() {
        // The dialog's result is a group holding one entry. If a group with the same Tag already
        // exists, only that first entry is merged into it; otherwise the whole new group is
        // appended.
        using (var aItem = new EntryDialog()) {
            if (aItem.ShowDialog() != DialogResult.OK) {
                return;
            }

            var ti = aItem.BuildResult();
            foreach (CharacterMap.SymbolGroup item in LVTagItems.Objects) {
                if (item.Tag == ti.Tag) {
                    // If the existing group already has an entry with this Tag, the add is refused
                    // and that entry is revealed instead.
                    int ustag = ti.TagItems[0].Tag;
                    foreach (var item2 in item.TagItems) {
                        if (item2.Tag == ustag) {
                            MessageBoxHelper.ShowError("与“原字词分组”相同的规则已存在。");
                            LVTagItems.Expand(item);
                            LVTagItems.EnsureModelVisible(item2);
                            LVTagItems.SelectedObject = item2;
                            return;
                        }
                    }

                    dirtyForm(true);
                    item.TagItems.Add(ti.TagItems[0]);
                    LVTagItems.Update(item);
                    LVTagItems.Expand(item);
                    LVTagItems.EnsureModelVisible(ti.TagItems[0]);
                    LVTagItems.SelectedObject = ti.TagItems[0];
                    return;
                }
            }

            dirtyForm(true);
            // Both the backing list and the tree's objects are updated, so the new group appears
            // without a rebind.
            _ttags.Add(ti);
            LVTagItems.AddObject(ti);
            LVTagItems.EnsureModelVisible(ti);
            LVTagItems.SelectedObject = ti;
        }
    }

    /// <summary>
    /// Move the selected group or rule up by one row.
    /// </summary>
    private void MoveUp() {
        // A selected entry moves within its group's TagItems; otherwise the group moves within
        // _ttags.
        CharacterMap.SymbolGroup tagitem = GetCurrentGroup();
        if (tagitem == null) {
            return;
        }

        // Suppresses the panel refresh that the reselection inside MoveItemUp would otherwise
        // cause.
        _noTrigerIndexChanged = true;
        if (_cursubitem != null) {
            this.MoveItemUp<CharacterMap.SymbolEntry>(LVTagItems, tagitem.TagItems, _cursubitem);
        } else {
            this.MoveItemUp<CharacterMap.SymbolGroup>(LVTagItems, _ttags, tagitem);
        }

        dirtyForm(true);

        _noTrigerIndexChanged = false;
    }

    /// <summary>
    /// Move the selected group or rule to the top of the list.
    /// </summary>
    private void MoveToTop() {
        CharacterMap.SymbolGroup tagitem = GetCurrentGroup();
        if (tagitem == null) {
            return;
        }

        _noTrigerIndexChanged = true;
        if (_cursubitem != null) {
            this.MoveItemToTop<CharacterMap.SymbolEntry>(LVTagItems, tagitem.TagItems, _cursubitem);
        } else {
            this.MoveItemToTop<CharacterMap.SymbolGroup>(LVTagItems, _ttags, tagitem);
        }

        dirtyForm(true);

        _noTrigerIndexChanged = false;
    }

    /// <summary>
    /// Swaps the item with its predecessor. For example, [A,B,C] with C at 2 becomes [A,C,B]. An
    /// index below 1 means the item is already first (0) or absent (-1), and the method returns.
    /// </summary>
    private void MoveItemUp<T>(CharacterListView sender, List<T> list, T item) {
        int tindex = list.IndexOf(item);
        if (tindex < 1) {
            return;
        }

        list[tindex] = list[tindex - 1];
        list[tindex - 1] = item;
        // Entries are child rows inside the tree, so only the two swapped rows are refreshed;
        // top-level groups are rebound through DataSource.
        if (sender is CheckedGroupView && item is CharacterMap.SymbolEntry) {
            sender.Update(list[tindex]);
            sender.Update(list[tindex - 1]);
        } else {
            sender.DataSource = list;
        }

        // Selection and focus follow the moved item to its new index.
        sender.SelectedObject = list[tindex - 1];
        sender.FocusedItem = sender.SelectedItem;
    }

    /// <summary>
    /// Removes the item and reinserts it at index 0, shifting the items before it down by one. For
    /// example, [A,B,C] with C at 2 becomes [C,A,B].
    /// </summary>
    private void MoveItemToTop<T>(CharacterListView sender, List<T> list, T item) {
        int tindex = list.IndexOf(item);
        if (tindex < 1) {
            return;
        }

        list.RemoveAt(tindex);
        list.Insert(0, item);
        if (sender is CheckedGroupView && item is CharacterMap.SymbolEntry) {
            // Refreshes the row now at the old index and the moved row at the top.
            sender.Update(list[tindex]);
            sender.Update(list[0]);
        } else {
            sender.DataSource = list;
        }

        sender.SelectedObject = list[0];
        sender.FocusedItem = sender.SelectedItem;
    }

    /// <summary>
    /// Newly add words in a group of rules
    /// </summary>
    private void AddSubTags() {
        // Each line from the dialog may become a new code for the entry that has focus.
        using (var aItem = new TextInputDialog()) {
            if (aItem.ShowDialog() != DialogResult.OK) {
                return;
            }

            var list = aItem.GetLines();

            int uid = GetCurrentGroup().Tag;
            CharacterMap.SymbolEntry curtitem = GetCurrentEntry();
            // Seeded with the entry's existing UsingTag values, so duplicates are rejected both
            // against the entry and within the pasted batch.
            CodePointList<string> snlst = new CodePointList<string>(curtitem.Codes.Count);
            foreach (var item in curtitem.Codes) {
                snlst.Add(item.UsingTag);
            }

            List<CharacterMap.SymbolCode> snlst2 = new List<CharacterMap.SymbolCode>(list.Length);
            int m = 0;
            foreach (var item in list) {
                var sitem = item.Trim();
                int[] arr = CharCodes.ToListOfCodePoints(sitem);
                // A trimmed line is kept only if it is non-empty, contains the code point of the
                // entry's Tag or of the group's Tag, and is not already present. For example, with
                // entry tag X, "aXb" is accepted, but a later " aXb " trims to the same text and
                // is skipped.
                if (sitem.Length == 0 || (Array.IndexOf(arr, curtitem.Tag) == -1
                    && Array.IndexOf(arr, uid) == -1) || snlst.Contains(sitem)) {
                    continue;
                }

                snlst2.Add(new CharacterMap.SymbolCode(sitem));
                snlst.Add(sitem);
                m++;
            }

            // m counts only the accepted lines.
            MessageBoxHelper.ShowMessage("已成功添加了" + m + "条新规则。");

            // New codes go to the model and the view together, then are selected, and the first
            // one is scrolled into view.
            curtitem.Codes.AddRange(snlst2);
            LVSubItems.Focus();
            LVSubItems.AddObjects(snlst2);
            LVSubItems.SelectedObjects = snlst2;
            if (snlst2.Count > 0) {
                LVSubItems.EnsureModelVisible(snlst2[0]);
            }
            dirtyForm(true);
        }
    }

    /// <summary>
    /// Delete selected rules
    /// </summary>
    private void RemoveSubTags() {
        var curtag = GetCurrentGroup();
        CharacterMap.SymbolEntry cursubTag = _cursubitem;

        // An entry is removed only if its group has other entries; deleting a group's last entry
        // removes the whole group.
        if (cursubTag != null && curtag.TagItems.Count > 1) {
            curtag.TagItems.Remove(cursubTag);
            LVTagItems.Update(curtag);
        } else {
            _ttags.Remove(curtag);
            LVTagItems.RemoveObject(curtag);
        }

        dirtyForm(true);
    }

    /// <summary>
    /// Delete selected word(s)
    /// </summary>
    private void RemoveSubTagsItem() {
        // Removes the selected codes from the current entry. The form is marked dirty once per
        // removed code, so it stays clean when nothing is selected. The list is then rebound.
        var list2 = _cursubitem.Codes;
        foreach (CharacterMap.SymbolCode item in LVSubItems.SelectedObjects) {
            list2.Remove(item);
            dirtyForm(true);
        }

        LVSubItems.DataSource = list2;
    }

    /// <summary>
    /// The "Find conversion rules" button
    /// </summary>
    private void SearchSubItem() {
        // Searches in one of two ways. A single code point is matched against group and entry tags
        // in the tree. Longer text is matched against code values, first in the visible right list
        // and then across the tree.
        int count = LVTagItems.GetItemCount();
        if (count == 0) {
            return;
        }

        int[] tk = CharCodes.ToListOfCodePoints(txtSearch.Text);
        if (tk.Length == 0) {
            MessageBoxHelper.ShowMessage("字符串必须不为空");
            return;
        }
        else if (tk.Length == 1) {
            //步数 从下一行开始
            int tint = tk[0];
            int selidx = ListViewSelection.GetSelectedIndex(LVTagItems);
            // With no selection the index becomes 0, so the scan starts at row 1 and row 0 is
            // checked last. For example, with 5 rows and row 2 selected, rows 3 and 4 are scanned,
            // then rows 0 to 2.
            if (selidx == -1) selidx = 0;
            int i2 = ++selidx;
            for (int i = i2; i < count; i++) {
                if (CheckAddress(i, tint)) {
                    return;
                }
            }

            for (int j = 0; j < i2; j++) {
                if (CheckAddress(j, tint)) {
                    return;
                }
            }
        } else {
            var sr = txtSearch.Text;
            if (LVSubItems.Visible) {
                int iu = LVSubItems.GetItemCount();
                var fc3 = new CodeComparer();
                int idx = ListViewSelection.GetLastSelectedIndex(LVSubItems);
                // Starts at the row after the last selected one, or at 0. This pass does not wrap
                // around.
                idx = idx <= -1 ? 0 : idx + 1;
                for (int i = idx; i < iu; i++) {
                    var alv = LVSubItems.GetModelObject(i) as CharacterMap.SymbolCode;
                    // Two values count as equal when CodeComparer says so.
                    if (fc3.Equals(alv.UsingTag,sr)) {
                        LVSubItems.Focus();
                        LVSubItems.SelectedIndex = i;
                        LVSubItems.EnsureVisible(i);
                        return;
                    }
                }
            }
            // Same wrap-around scan as the single code point case, but matching code values.
            var selind = ListViewSelection.GetSelectedIndex(LVTagItems);
            if (selind == -1) selind = 0;
            var i4 = ++selind;
            for (int i = i4; i < count; i++) {
                if (CheckAddress(i, sr)) {
                    return;
                }
            }

            for (int j = 0; j < i4; j++) {
                if (CheckAddress(j, sr)) {
                    return;
                }
            }
        }

        MessageBoxHelper.ShowMessage("没有找到匹配内容。");
    }

    /// <summary>
    /// Check whether The address is the search address and return the results
    /// </summary>
    /// <param name="i">Index</param>
    /// <param name="sr">Search the code points to which it belongs</param>
    /// <returns>Check boolean value whether the address is the search address</returns>
    private Boolean CheckAddress(int i, int sr) {
        // Row i may be a group or a visible entry. For an entry row, its group is taken and the
        // entries from that one to the end of the group are checked. For example, entries
        // [e0,e1,e2] with row e1 checks [e1,e2].
        var titem = LVTagItems.GetModelObject(i) as CharacterMap.SymbolGroup;
        ICollection<CharacterMap.SymbolEntry> stlst = null;
        if (titem == null) {
            CharacterMap.SymbolEntry stagitem = LVTagItems.GetModelObject(i) as CharacterMap.SymbolEntry;
            if (stagitem == null) {
                return false;
            }

            titem = LVTagItems.GetOwner(stagitem) as CharacterMap.SymbolGroup;
            int ixs = titem.TagItems.IndexOf(stagitem);
            stlst = new CharacterMap.SymbolEntry[titem.TagItems.Count - ixs];
            titem.TagItems.CopyTo(ixs, (CharacterMap.SymbolEntry[])stlst, 0, stlst.Count);
        }

        if (titem == null) {
            return false;
        }

        return CheckAddress(sr, titem, stlst);
    }

    private Boolean CheckAddress(int sr, CharacterMap.SymbolGroup titem,
        ICollection<CharacterMap.SymbolEntry> stlst) {
        // A null list means the row is a group: a matching group Tag selects the group; otherwise
        // all of its entries are searched.
        if (stlst == null && titem.Tag == sr) {
            LVTagItems.Focus();
            LVTagItems.EnsureModelVisible(titem);
            LVTagItems.SelectedObject = titem;
            return true;
        } else {
            if (stlst == null) {
                stlst = titem.TagItems;
            }

            // The first entry whose Tag matches is selected after its group is expanded.
            foreach (CharacterMap.SymbolEntry item2 in stlst) {
                if (item2.Tag == sr) {
                    LVTagItems.Focus();
                    LVTagItems.Expand(titem);
                    LVTagItems.SelectedObject = item2;
                    LVTagItems.EnsureModelVisible(item2);
                    return true;
                }
            }
        }

        return false;
    }

    private Boolean CheckAddress(int i, string sr) {
        var titem = LVTagItems.GetModelObject(i) as CharacterMap.SymbolGroup;
        ICollection<CharacterMap.SymbolEntry> stlst;
        if (titem != null) {
            stlst = titem.TagItems;
        } else {
            CharacterMap.SymbolEntry stagitem = LVTagItems.GetModelObject(i) as CharacterMap.SymbolEntry;
            if (stagitem == null) {
                return false;
            }

            titem = LVTagItems.GetOwner(stagitem) as CharacterMap.SymbolGroup;
            int ixs = titem.TagItems.IndexOf(stagitem);
            // Unlike the code point search, the entry on row i is skipped. For example, [e0,e1,e2]
            // with row e1 checks only [e2]; on a last entry the array is empty.
            ixs++;
            stlst = new CharacterMap.SymbolEntry[titem.TagItems.Count - ixs];
            titem.TagItems.CopyTo(ixs, (CharacterMap.SymbolEntry[])stlst, 0, stlst.Count);
        }

        if (titem == null) {
            return false;
        }

        return CheckAddress(sr, titem, stlst);
    }

    private Boolean CheckAddress(string sr, CharacterMap.SymbolGroup titem,
        ICollection<CharacterMap.SymbolEntry> stlst) {
        var ch = new CodeComparer();
        // Only entries whose Tag is one of the search text's code points are examined. For
        // example, "aXb" examines entries tagged a, X or b.
        int[] vs = CharCodes.ToListOfCodePoints(sr);
        foreach (CharacterMap.SymbolEntry item in stlst) {
            if (!vs.Contains(item.Tag)) {
                continue;
            }

            foreach (CharacterMap.SymbolCode item2 in item.Codes) {
                if (ch.Equals(item2.UsingTag,sr)) {
                    LVTagItems.Expand(titem);
                    // Selecting the entry rebinds LVSubItems to its codes through the selection
                    // handler before the matching code is selected.
                    LVTagItems.SelectedObject = item;
                    LVTagItems.EnsureModelVisible(item);
                    LVSubItems.Focus();
                    LVSubItems.SelectedObject = item2;
                    LVSubItems.EnsureModelVisible(item2);
                    return true;
                }
            }
        }

        return false;
    }
    #endregion

    #region LiseViews

    /// <summary>
    /// Groups are the only expandable rows.
    /// </summary>
    private static Boolean IsCallByTagItems(Object sender) {
        var t = sender as CharacterMap.SymbolGroup;
        return t != null;
    }

    /// <summary>
    /// Called only for objects that passed IsCallByTagItems, so the cast holds.
    /// </summary>
    private static System.Collections.IEnumerable DataSourceByTagItems(object sender) {
        var t = sender as CharacterMap.SymbolGroup;
        return t.TagItems;
    }

    private void LVTagItems_SelectedIndexChanged(object sender, EventArgs e) {
        var curitem = LVTagItems.SelectedObject;
        if (curitem == null) {
            _curitem = null;
            _cursubitem = null;
        } else {
            // Selecting a group leaves _cursubitem null.
            _cursubitem = curitem as CharacterMap.SymbolEntry;
            if (_cursubitem != null)
                _curitem = LVTagItems.GetOwner(_cursubitem) as CharacterMap.SymbolGroup;
        }

        // During a move, only the fields above are updated.
        if (_noTrigerIndexChanged)
        {
            return;
        }

        if (_cursubitem != null) {
            // The right list binds to the entry's own Codes list, so in-cell edits change that
            // entry directly.
            LVSubItems.DataSource = _cursubitem.Codes;
            if(_cursubitem.Codes.Count > 0)
            LVSubItems.EnsureVisible(0);
            dirtyForm(true, true);
            return;
        }

        // With a group or nothing selected, the rule panel hides; the move buttons stay enabled
        // while the tree has any rows.
        dirtyForm(false, LVTagItems.GetItemCount() > 0);
    }

    #endregion

    #region LVTagItems
    private static Object LVTagItems_Tag(Object a) {
        CharacterMap.SymbolGroup t = a as CharacterMap.SymbolGroup;
        // Char.ConvertFromUtf32 throws for surrogate or out-of-range values, so every Tag must be
        // a valid code point.
        if (t != null) return Char.ConvertFromUtf32(t.Tag);
        return Char.ConvertFromUtf32((a as CharacterMap.SymbolEntry).Tag);
    }

    private static Object LVTagItems_Value(Object a) {
        CharacterMap.SymbolGroup t = a as CharacterMap.SymbolGroup;
        // A group shows how many entries it has; an entry shows how many codes it has.
        if (t != null) return t.TagItems.Count;
        return (a as CharacterMap.SymbolEntry).Codes.Count;
    }

    private static Object LVTagItems_Serial(Object a) {
        CharacterMap.SymbolGroup t = a as CharacterMap.SymbolGroup;
        // Groups have no formula and show a blank cell.
        if (t != null) return null;
        return (a as CharacterMap.SymbolEntry).Formula;
    }

    private static void LVTagItems_Serial(Object a, Object i) {
        CharacterMap.SymbolGroup t = a as CharacterMap.SymbolGroup;
        // Formula edits on group rows are ignored.
        if (t != null) return;
        (a as CharacterMap.SymbolEntry).Formula = i as string;
    }
    #endregion

    #region LVSubItems
    private static Object LVSubItems_Value(CharacterMap.SymbolCode a) => a.UsingTag;

    private void LVSubItems_Value(CharacterMap.SymbolCode a, Object i) {
        // A value that is not a string becomes null; the form is marked dirty only when the value
        // actually changes.
        var s = i as string;
        if (s != a.UsingTag) {
            a.UsingTag = s;
            dirtyForm(true);
        }
    }

    private static Object LVSubItems_Serial(CharacterMap.SymbolCode a) => a.SerialNumber;

    private void LVSubItems_Serial(CharacterMap.SymbolCode a, Object i) {
        // The checkbox column supplies a Boolean. This setter marks the form dirty on every call,
        // changed or not.
        a.SerialNumber = (Boolean)i;
        dirtyForm(true);
    }

    private static Object LVSubItems_IsEncircled(CharacterMap.SymbolCode a)
        => a.IsEncircled;

    private void LVSubItems_IsEncircled(CharacterMap.SymbolCode a, object i) {
        a.IsEncircled = (Boolean)i;
        dirtyForm(true);
    }

    private static Object LVSubItems_WordsComments(CharacterMap.SymbolCode a)
        => a.WordsComments;

    private void LVSubItems_WordsComments(CharacterMap.SymbolCode a, Object i) {
        var s = i as string;
        if (s != a.WordsComments) {
            a.WordsComments = s;
            dirtyForm(true);
        }
    }

    private static Object LVSubItems_Formula(CharacterMap.SymbolCode a)
        => a.Formula;

    private void LVSubItems_Formula(CharacterMap.SymbolCode a, Object i) {
        var s = i as string;
        if (s != a.Formula) {
            a.Formula = s;
            dirtyForm(true);
        }
    }

    private static void LVSubItems_LVSubItems_Nums(object sender, SelectionEventArgs e) 
        => e.GetSource().SubItems[0].Text = ValueConverter.FormatInt(e.GetIndex() + 1);

    /// <summary>
    /// Focusing the right list enables its toolbar and the move buttons.
    /// </summary>
    private void LVSubItems_GotFocus(Object sender, EventArgs e)
        => dirtyForm(true, true);

    #endregion

    #region Search

    private void TxtSearch_KeyDown(object sender, KeyEventArgs e) {
        if (e.KeyCode == Keys.Return) {
            SearchSubItem();
            // Marking the key as handled keeps Enter from further default handling.
            e.Handled = true;
        }
    }

    #endregion

    #region Options

    private void SymbolEditorForm_FormClosing(object sender, FormClosingEventArgs e) {
        // Closing is cancelled only when there are unsaved changes and the user does not confirm.
        if (_isDirty && !MessageBoxHelper.Confirm("文件已更改，您真的要退出窗口吗？")) {
            e.Cancel= true;
        }
    }

    #endregion
}
