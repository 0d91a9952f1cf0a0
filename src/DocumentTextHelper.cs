/*
 * Static helpers over a tree of DocumentNode objects, where each node holds text runs, laid-out
 * lines with their rectangles, an optional tag and child nodes. One group hit-tests a Point
 * against line regions and bounding boxes, searching depth-first and returning the first match.
 * Another group walks ParentNode and sibling links to find neighbouring nodes or inherited
 * attributes. The output group builds strings. ExtractText joins selected run text with
 * layout-dependent separators. RenderToString writes tag markup for the whole tree, or first
 * computes a selected-node map and a selection root and renders only the selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

internal sealed class DocumentTextHelper {

	/// <summary>
	/// True when p lies in any of this node's line rectangles or, recursively, in any descendant's;
	/// a node with no regions and no children gives false.
	/// </summary>
	public static bool PointInAnyRegion(DocumentNode text, Point p) {
		foreach (KeyValuePair<TextLine, RectangleF> pair in text.LineRegions)
			if (pair.Value.Contains(p)) return(true);
		foreach (var subText in text.Children)
			if (PointInAnyRegion(subText, p)) return(true);
		return(false);
	}

	public static bool AllChildrenValid(DocumentNode text) {
		foreach (var child in text.Children)
			if (child.IsValid == false) return(false);
		return(true);
	}

	/// <summary>
	/// Despite the name, walks upward from parent: at the first ancestor whose tag name matches
	/// myName (current culture, case-insensitive) it returns that ancestor's parent, or text when
	/// the match has no parent; with no match it returns text.
	/// </summary>
	public static DocumentNode FindNamedSibling(DocumentNode text, string myName, DocumentNode parent) {
		if (parent == null) return(text);
		if ((parent.Tag != null) && parent.Tag.Name.Equals(myName, StringComparison.CurrentCultureIgnoreCase))
			return(parent.ParentNode ?? text);
		return(FindNamedSibling(text, myName, parent.ParentNode));
	}

	/// <summary>
	/// Scans backwards from this node's index among its siblings, skipping nodes whose Type or
	/// Subtype equals the two StringTable values. It gives null for a root, a first child, or when
	/// the scan ends on a node still carrying the skipped Type; a last node skipped only for its
	/// Subtype is returned.
	/// </summary>
	public static DocumentNode PreviousSignificantSibling(DocumentNode text) {
		if (text.ParentNode == null) return(null);
		var index = text.ParentNode.Children.IndexOf(text);
		if (index > 0) {
			var offset = 1;
			var prevText = text.ParentNode.Children[index-offset];
			// The index-offset-1>=0 test keeps the next read in range, so the scan stops at child
			// 0; for example, from index 3 with children 2 and 1 skipped, child 0 is checked.
			while ((prevText.Type == StringTable.Get(1483866815) || prevText.Subtype == StringTable.Get(1483867463))
					&& index-offset-1>=0)
				prevText = text.ParentNode.Children[index-(++offset)];
			if (prevText.Type != StringTable.Get(1483866815))
				return(prevText);
		}
		return(null);
	}

	/// <summary>
	/// Requires text to have a parent. It climbs while the current node is a first child and its
	/// Type is none of four StringTable values, then applies the same backward skip rule one level
	/// above the node it stopped at.
	/// </summary>
	public static DocumentNode PreviousSiblingOfAncestor(DocumentNode text) {
		DocumentNode parent = text;
		var index = parent.ParentNode.Children.IndexOf(parent);
		while (parent.ParentNode != null && index < 1 &&
				parent.Type != StringTable.Get(1483893338) &&
				parent.Type != StringTable.Get(1483866894) &&
				parent.Type != StringTable.Get(1483866898) &&
				parent.Type != StringTable.Get(1483866942))
		{
			parent = parent.ParentNode;
			// At the root the index becomes -1, ending the loop and making the check below fail,
			// so the method returns null.
			index = parent.ParentNode != null ? parent.ParentNode.Children.IndexOf(parent) : -1;
		}
		parent = parent.ParentNode;
		if (parent != null && index > 0) {
			var offset = 1;
			var prevText = parent.Children[index-offset];
			while ((prevText.Type == StringTable.Get(1483866815) || prevText.Subtype == StringTable.Get(1483867463))
					&& index-offset-1>=0)
				prevText = parent.Children[index-(++offset)];
			if (prevText.Type != StringTable.Get(1483866815))
				return(prevText);
		}
		return(null);
	}

	/// <summary>
	/// Requires at least one run. Gives true only for a valid node whose first run continues a line
	/// with leading space, when the block found by PreviousSiblingOfAncestor exists and is valid;
	/// GetRunText uses this for the leading space of a node's first run.
	/// </summary>
	public static bool HasCompletedPrecedingBlock(DocumentNode text) {
		if (	text.Runs[0].StartsLine == false &&
				text.Runs[0].HasLeadingSpace &&
				text.IsValid)
		{
			var prevParText = PreviousSiblingOfAncestor(text);
			if (prevParText != null && prevParText.IsValid)
				return(true);
		}
		return(false);
	}

	/// <summary>
	/// Forward counterpart of PreviousSignificantSibling with the same skip test; reaching the end
	/// of the sibling list gives null instead of a final check.
	/// </summary>
	public static DocumentNode NextSignificantSibling(DocumentNode text) {
		DocumentNode outText = null;
		if (text.ParentNode != null) {
			// now get the text in our section...
			for (int i = text.ParentNode.Children.IndexOf(text) + 1; i <= text.ParentNode.Children.Count - 1; i++) {
				DocumentNode subText = text.ParentNode.Children[i];
				if (subText.Type != StringTable.Get(1483866815) && subText.Subtype != StringTable.Get(1483867463)) {
					outText = subText;
					break;
				}
			}
		}
		return(outText);
	}

	/// <summary>
	/// Returns the first non-null GetAttribute result from the node or its nearest ancestor, or
	/// null when none has it or text is null.
	/// </summary>
	public static string FindAttributeUpward(DocumentNode text, string name) {
		string result = null;
		for ( ; text != null && result == null; text = text.ParentNode)
			result = text.GetAttribute(name, null);
		return(result);
	}

	/// <summary>
	/// In outerMostMode only nodes of the StringTable Kind are searched, and an empty
	/// PageBoundingBox counts as unbounded. Each child is tested with the rectangle
	/// RegionLookup.ValueOrDefault yields from its line regions, with its page box passed as the
	/// default. The first child that contains p wins, and the deepest match below it, or the child
	/// itself, is returned.
	/// </summary>
	public static DocumentNode HitTestChild(DocumentNode text, Point p, bool outerMostMode) {
		if (text != null && (!outerMostMode || (text.Kind == StringTable.Get(1483876316)))) {
			if (text.PageBoundingBox.IsEmpty || text.PageBoundingBox.Contains(p)) {
				foreach (var child in text.Children) {
					if (RegionLookup.ValueOrDefault<TextLine, RectangleF>(child.LineRegions, child.PageBoundingBox).Contains(p)) {
						var subBlock = HitTestChild(child, p, true);
						return(subBlock ?? child);
					}
				}
			}
		}
		return(null);
	}

	/// <summary>
	/// Pre-order search returning the first node that has content, has the StringTable Kind and
	/// whose own or descendants' line regions contain p; children are searched only when
	/// ContentBoundingBox is empty or contains p.
	/// </summary>
	public static DocumentNode HitTest(DocumentNode text, Point p) {
		if (text != null) {
			if (text.HasContent && text.Kind == StringTable.Get(1483876316) && PointInAnyRegion(text, p))
				return(text);
			if (text.ContentBoundingBox.IsEmpty  ||  text.ContentBoundingBox.Contains(p)) {
				foreach (var child in text.Children) {
					var kid = HitTest(child, p);
					if (kid != null) return(kid);
				}
			}
		}
		return(null);
	}

	/// <summary>
	/// Pre-order search for the first tagged node whose tag attribute (StringTable key) equals
	/// attrName, ignoring case; a null or empty attrName gives null.
	/// </summary>
	public static DocumentNode FindByName(DocumentNode t, string attrName) {
		if (t != null && !string.IsNullOrEmpty(attrName)) {
			if (t.Tag != null && attrName.Equals(t.Tag.GetAttribute(StringTable.Get(1483866921), null), StringComparison.OrdinalIgnoreCase))
				return(t);
			foreach (var subT in t.Children) {
				var result = FindByName(subT, attrName);
				if (result != null) return(result);
			}
		}
		return null;
	}

	/// <summary>
	/// For each line it remembers the last one with a region top at or above p.Y, and returns as
	/// soon as a region lies below p.Y, which also skips the children. With line tops 0, 20 and 40
	/// and p.Y 25, the second line is returned when the third is reached.
	/// </summary>
	public static TextLine FindLineAt(DocumentNode text, Point p) {
		TextLine found = null;
		if (text != null) {
			// Nodes whose tag name equals the StringTable value have their lines scanned only when
			// p is inside their page box.
			if (text.Lines.Count > 0
				&& (text.Tag == null || text.Tag.Name != StringTable.Get(1483992144) || text.PageBoundingBox.Contains(p)))
			{
				foreach (var line in text.Lines) {
					foreach (KeyValuePair<DocumentNode, RectangleF> region in line.NodeRegions) {
						if (region.Value.Top <= p.Y) found = line;
						if (region.Value.Top > p.Y) return(found);
					}
				}
			}
			// Any non-null child result replaces the current one, so the last matching child wins.
			foreach (var child in text.Children)
				found = FindLineAt(child, p) ?? found;
		}
		return(found);
	}

	/// <summary>
	/// Only nodes of the StringTable Kind are searched, and a node of another Kind also hides its
	/// children. Its own lines are tried first, then children, but only when ContentBoundingBox is
	/// empty or contains p.
	/// </summary>
	public static TextRun FindRunAt(DocumentNode text, Point p) {
		if (text != null && text.Kind == StringTable.Get(1483876316)) {
			if (text.Lines.Count > 0) {
				foreach (var line in text.Lines) {
					TextRun run = FindRunInLine(line, p);
					if (run != null)
						return(run);
				}
			}
			if (text.ContentBoundingBox.IsEmpty || text.ContentBoundingBox.Contains(p)) {
				foreach (var child in text.Children) {
					TextRun run = FindRunAt(child, p);
					if (run != null)
						return(run);
				}
			}
		}
		return(null);
	}

	public static TextRun FindRunInLine(TextLine line, Point point) {
		foreach (KeyValuePair<DocumentNode, RectangleF> region in line.NodeRegions) {
			foreach (var run in region.Key.Runs) {
				RectangleF bounds = run.Bounds;
				// Widening by the owner's SpaceWidth lets the gap after a word hit that run; a run
				// at x 10 with width 30 and SpaceWidth 4 covers x 10 to 44.
				bounds.Width += run.Owner.SpaceWidth;
				if (bounds.Contains(point)) return(run);
			}
		}
		return(null);
	}

	/// <summary>
	/// Requires some ancestor, or the owner itself, to have lines. Returns the line whose Runs
	/// holds this exact run by reference, falling back to the nearest node's first line.
	/// </summary>
	public static TextLine GetContainingLine(TextRun run) {
		DocumentNode node = run.Owner;
		while (node.Lines.Count == 0)
			node = node.ParentNode;
		foreach (var line in node.Lines) {
			foreach (var candidate in line.Runs)
				if (ReferenceEquals(candidate, run)) return(line);
		}
		return(node.Lines[0]);
	}

	public static string ExtractText(DocumentNode text) {
		StringBuilder sb = new StringBuilder();
		// AppendText returns the offset just after the last selected run text, so separators
		// appended after it are cut off before trimming.
		int end = AppendText(sb, text);
		return(sb.ToString(0, end).Trim());
	}

	public static string RenderToString(DocumentNode text, RenderMode mode, bool selectionOnly) {
		StringBuilder sb = new StringBuilder();
		if (text != null) {
			// Without selectionOnly both stay null, and RenderNode then writes every node and
			// every run.
			Dictionary<DocumentNode, bool> selected = selectionOnly ? CollectSelectedNodes(text) : null;
			DocumentNode selectionRoot = selectionOnly ? FindSelectionRoot(text, selected) : null;
			RenderNode(sb, text, mode, selected, selectionRoot);
		}
		return(sb.ToString());
	}

	public static string RenderDocument(DocumentNode tn) {
		StringBuilder sb = new StringBuilder();
		RenderClassicTreeHelper(tn, sb, 0);
		return(sb.ToString());
	}

	/// <summary>
	/// Appends selected run text depth-first and returns the greatest offset reached by run text
	/// anywhere in the subtree. Children are skipped for one Kind and one Type. Once the buffer is
	/// non-empty it appends separators chosen by tag name or Type: an 80-dash rule, a newline, a
	/// space, or newlines up to a blank line.
	/// </summary>
	private static int AppendText(StringBuilder sb, DocumentNode text) {
		int end = 0;
		foreach (var run in text.Runs) {
			if (run.IsSelected) {
				sb.Append(GetRunText(run, true));
				end = sb.Length;
			}
		}
		if (text.Children.Count < 1 && text.Formatting != null && text.Formatting.HasTrailingSpace)
			sb.Append(' ');
		if (text.Kind != StringTable.Get(1483873000) && text.Type != StringTable.Get(1483866815)) {
			foreach (var child in text.Children) {
				int childEnd = AppendText(sb, child);
				end = Math.Max(end, childEnd);
			}
		}
		if (sb.Length > 0) {
			if (text.Tag != null && text.Tag.Name == StringTable.Get(1483867309)) {
				if (sb.Length > 1 && sb[sb.Length - 1] != '\n') sb.AppendLine();
				sb.AppendLine(new string('-', 80));
			}
			if (text.Type == StringTable.Get(1483893338) || text.Type == StringTable.Get(1483866942) || text.Type == StringTable.Get(1483873182)) {
				// Collapsible nodes add no newline when the buffer already ends with one.
				if (!text.IsCollapsible || sb.Length <= 1 || sb[sb.Length - 1] != '\n')
					sb.AppendLine();
			}
			if (text.Type == StringTable.Get(1483866898))
				sb.Append(' ');
			if (text.Tag != null && text.Tag.Name == StringTable.Get(1483926439)) {
				// Counts newlines in the trailing whitespace: a buffer ending "x\n \n" counts 2
				// and gets nothing, while "x\n" counts 1 and gets one more newline.
				int newLines = 0;
				for (int i = sb.Length - 1; i >= 0 && char.IsWhiteSpace(sb[i]); i--)
					newLines += sb[i] == '\n' ? 1 : 0;
				if (newLines < 2) sb.AppendLine();
			}
		}
		return(end);
	}

	private static Dictionary<DocumentNode, bool> CollectSelectedNodes(DocumentNode text) {
		var selected = new Dictionary<DocumentNode, bool>();
		var pending = new Dictionary<DocumentNode, bool>();
		MarkSelected(text, selected, pending);
		return(selected);
	}

	/// <summary>
	/// Marks a node when one of its runs is selected or a child returned true. After each node, a
	/// tagged node is queued in pending once anything is selected, and the queue is flushed into
	/// selected at the next selected run. Tagged nodes lying between selected runs are thus kept,
	/// while those after the last selected run are not.
	/// </summary>
	private static bool MarkSelected(DocumentNode text, Dictionary<DocumentNode, bool> selected, Dictionary<DocumentNode, bool> pending) {
		bool found = false;
		foreach (var run in text.Runs) {
			if (run.IsSelected) {
				selected[text] = true;
				foreach (var pair in pending)
					selected[pair.Key] = pair.Value;
				pending.Clear();
				found = true;
			}
		}
		foreach (var child in text.Children) {
			if (MarkSelected(child, selected, pending)) {
				selected[text] = true;
				found = true;
			}
		}
		if (text.Tag != null && selected.Count > 0)
			pending[text] = true;
		return(found);
	}

	/// <summary>
	/// Descends from text while exactly one child is selected, keeping the deepest tagged node on
	/// that chain. If that node has no tagged descendant, it moves to the nearest tagged ancestor
	/// starting from its parent, which must exist.
	/// </summary>
	private static DocumentNode FindSelectionRoot(DocumentNode text, Dictionary<DocumentNode, bool> selected) {
		DocumentNode root = text;
		DocumentNode current = text;
		while (true) {
			bool ambiguous = false;
			DocumentNode onlyChild = null;
			foreach (var child in current.Children) {
				if (selected.ContainsKey(child)) {
					if (onlyChild != null) {
						ambiguous = true;
						break;
					}
					onlyChild = child;
				}
			}
			if (ambiguous || onlyChild == null)
				break;
			current = onlyChild;
			if (current.Tag != null) root = current;
		}
		if (!HasTaggedDescendant(root)) {
			current = root.ParentNode;
			while (current.ParentNode != null && current.Tag == null)
				current = current.ParentNode;
			if (current.Tag != null) root = current;
		}
		return(root);
	}

	private static bool HasTaggedDescendant(DocumentNode text) {
		foreach (var child in text.Children)
			if (child.Tag != null || HasTaggedDescendant(child)) return(true);
		return(false);
	}

	private static void RenderNode(StringBuilder sb, DocumentNode text, RenderMode mode, Dictionary<DocumentNode, bool> selected, DocumentNode selectionRoot) {
		// Untagged nodes are always walked; tagged ones only when there is no selection map or
		// they are in it.
		if (text.Tag == null || selected == null || selected.ContainsKey(text)) {
			if (text.Tag != null) {
				// && binds tighter than ||, so the opening tag is omitted only for this tag name
				// with the attribute present and starting with either prefix; its children and
				// closing tag are still written.
				if (text.Tag.Name != StringTable.Get(1483992263)
					|| !text.Tag.Attributes.ContainsKey(StringTable.Get(1483926455))
					|| !text.Tag.Attributes[StringTable.Get(1483926455)].StartsWith(StringTable.Get(1483994040))
						&& !text.Tag.Attributes[StringTable.Get(1483926455)].StartsWith(StringTable.Get(1483993995)))
				{
					AppendOpeningTag(sb, text, mode);
					if (ReferenceEquals(text, selectionRoot)) sb.Append(StringTable.Get(1483989346));
				}
				if (mode == RenderMode.WithMetadata && text.Tag.Name == StringTable.Get(1483926509) && text.Document.Metadata != null) {
					sb.AppendLine(StringTable.Get(1483994012));
					AppendMetadata(sb, text.Document.Metadata);
					sb.AppendLine(StringTable.Get(1483993953));
				}
			}
			if (text.Runs.Count > 0) {
				foreach (var run in text.Runs) {
					if (selected == null || run.IsSelected) {
						// During selection rendering, partly selected runs contribute only their
						// selected substring.
						string runText = GetRunText(run, selected != null);
						sb.Append(HtmlEscaper.Escape(runText));
					}
				}
			}
			foreach (var child in text.Children)
				RenderNode(sb, child, mode, selected, selectionRoot);
			// The closing tag is written even when the opening tag was omitted above.
			if (text.Tag != null && !text.Tag.IsSelfClosing) {
				if (ReferenceEquals(text, selectionRoot)) sb.Append(StringTable.Get(1483989369));
				sb.AppendFormat(StringTable.Get(1483993971), text.Tag.Name);
			}
		}
	}

	/// <summary>
	/// Collects style values in inherited: first from metadata entries for the tag name, then in
	/// Expanded mode from two attributes that are absorbed rather than written. One is parsed by
	/// EntryFactory, the other looked up in metadata under a prefixed key. Later sources overwrite
	/// earlier keys.
	/// </summary>
	private static void AppendOpeningTag(StringBuilder sb, DocumentNode text, RenderMode mode) {
		sb.AppendFormat(StringTable.Get(1483993924), text.Tag.Name);
		var inherited = new Dictionary<string, string>();
		IEnumerable<DocEntry> entries = text.Document.Metadata?.Find(text.Tag.Name, StringTable.Get(1483866422));
		if (entries != null) {
			foreach (var entry in entries) {
				foreach (var pair in entry.Values)
					inherited[pair.Key] = pair.Value;
			}
		}
		if (text.Tag.HasAttributes) {
			sb.Append(StringTable.Get(1483920342));
			foreach (var attribute in text.Tag.Attributes) {
				if (mode == RenderMode.Expanded && attribute.Key == StringTable.Get(1483921041)) {
					DocEntry styleEntry = EntryFactory.Create(text.Tag.Name, text.Tag.GetAttribute(StringTable.Get(1483921041), null));
					foreach (var pair in styleEntry.Values)
						inherited[pair.Key] = pair.Value;
					continue;
				}
				if (mode == RenderMode.Expanded && attribute.Key == StringTable.Get(1483992307)) {
					IEnumerable<DocEntry> classEntries = text.Document.Metadata?.Find(StringTable.Get(1483921652) + attribute.Value, StringTable.Get(1483866422));
					if (classEntries == null)
						continue;
					foreach (var entry in classEntries) {
						foreach (var pair in entry.Values)
							inherited[pair.Key] = pair.Value;
					}
					continue;
				}
				sb.AppendFormat(StringTable.Get(1483993931), attribute.Key, attribute.Value);
			}
			// If every attribute was absorbed in Expanded mode, this removes the separator
			// appended before the loop.
			sb.Remove(sb.Length - 1, 1);
		}
		if (mode == RenderMode.Expanded && inherited.Count > 0) {
			// Only values differing from the catalog defaults are written.
			Dictionary<string, string> extra = RemoveDefaultValues(text, inherited);
			if (extra.Count > 0) {
				sb.Append(StringTable.Get(1483993944));
				foreach (var pair in extra)
					sb.AppendFormat(StringTable.Get(1483993899), pair.Key, pair.Value);
				sb.Remove(sb.Length - 1, 1);
				sb.Append(StringTable.Get(1483919926));
			}
		}
		sb.AppendFormat(StringTable.Get(1483993912), text.Tag.IsSelfClosing ? StringTable.Get(1483925857) : string.Empty);
	}

	/// <summary>
	/// Keeps a pair unless some default entry for the tag name has the same key with a
	/// case-insensitively equal value; defaults {k:"Bold"} against {k:"bold", j:"x"} keep only j,
	/// and a null default list keeps everything.
	/// </summary>
	private static Dictionary<string, string> RemoveDefaultValues(DocumentNode text, Dictionary<string, string> values) {
		var result = new Dictionary<string, string>();
		IEnumerable<DocEntry> defaults = Catalog.GetDefault().Find(text.Tag.Name, StringTable.Get(1483866422));
		foreach (var pair in values) {
			bool isDefault = false;
			if (defaults != null) {
				foreach (var entry in defaults) {
					string value;
					if (entry.Values.TryGetValue(pair.Key, out value) && value.Equals(pair.Value, StringComparison.OrdinalIgnoreCase)) {
						isDefault = true;
						break;
					}
				}
			}
			if (!isDefault) result[pair.Key] = pair.Value;
		}
		return(result);
	}

	private static void AppendMetadata(StringBuilder sb, MetadataSet metadata) {
		sb.AppendLine(StringTable.Get(1483993871));
		// Writes each entry of one named metadata group, with its key-value pairs between two
		// StringTable delimiters, one group per line.
		foreach (KeyValuePair<string, List<DocEntry>> group in metadata.Groups[StringTable.Get(1483866422)]) {
			sb.Append(group.Key);
			sb.Append(StringTable.Get(1483873638));
			foreach (var entry in group.Value) {
				foreach (var pair in entry.Values)
					sb.AppendFormat(StringTable.Get(1483994337), pair.Key, pair.Value);
			}
			sb.Append(StringTable.Get(1483873660));
			sb.AppendLine();
		}
		sb.AppendLine(StringTable.Get(1483992825));
	}

	/// <summary>
	/// A selection bound of -1 means unset. In selection mode, "hello" with start 1 and end 3 gives
	/// "el"; start only gives the tail plus any trailing space; end only gives the head. Otherwise
	/// the full text is padded, and a first run's leading space comes from
	/// HasCompletedPrecedingBlock instead of its own flag.
	/// </summary>
	private static string GetRunText(TextRun run, bool selectedOnly) {
		if (selectedOnly && run.SelectionStart > -1 && run.SelectionEnd > -1)
			return(run.Text.Substring(run.SelectionStart, run.SelectionEnd - run.SelectionStart));
		if (selectedOnly && run.SelectionStart > -1)
			return(run.Text.Substring(run.SelectionStart) + (run.HasTrailingSpace ? StringTable.Get(1483920342) : string.Empty));
		if (selectedOnly && run.SelectionEnd > -1)
			return(run.Text.Substring(0, run.SelectionEnd));
		bool leadingSpace = ReferenceEquals(run.Owner.Runs[0], run) ? HasCompletedPrecedingBlock(run.Owner) : run.HasLeadingSpace;
		return((leadingSpace ? StringTable.Get(1483920342) : string.Empty)
			+ run.Text
			+ (run.HasTrailingSpace ? StringTable.Get(1483920342) : string.Empty));
	}

	#region Dump(s)
	/// <summary>
	/// Indents two spaces per depth level; only nodes with children get a closing line, and leaves
	/// pass a different argument to the header format.
	/// </summary>
	private static void RenderClassicTreeHelper(DocumentNode tn, StringBuilder sb, int depth) {
		string indent = new string(' ', 2*depth);
		sb.AppendFormat(StringTable.Get(1483994353), indent, tn.Type);
		if (tn.Tag != null)
			sb.AppendFormat(StringTable.Get(1483994307), tn.Tag != null ? tn.Tag.Name : string.Empty);
		if (tn.Runs.Count > 0)
			sb.AppendFormat(StringTable.Get(1483994332), tn.Runs.Count);
		sb.AppendFormat(StringTable.Get(1483994283), (tn.Children.Count > 0) ? string.Empty : StringTable.Get(1483925857));
		if (tn.Children.Count > 0) {
			foreach (var childTn in tn.Children)
				RenderClassicTreeHelper(childTn, sb, depth+1);
			sb.AppendFormat(StringTable.Get(1483994300), indent, tn.Type);
		}
	}
	#endregion Dump(s)
}
