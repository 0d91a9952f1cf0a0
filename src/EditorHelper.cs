/*
 * Static helpers for a ScintillaNET editor: they set up the caret, wrapping and margins, and they
 * create, style, select and find ranges for an indicator. The indicator number is also used as a
 * style number, both when ranges are marked and when the two search methods test a position's
 * style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ScintillaNET;

[Marked]
static class EditorHelper
{
	[Marked]
	public static void ConfigureEditor(Scintilla scintilla)
	{
		scintilla.AllowDrop = true;
		scintilla.Caret.CurrentLineBackgroundColor = Color.PaleGreen;
		scintilla.Caret.HighlightCurrentLine = true;
		scintilla.Caret.Width = 3;
		scintilla.LineWrapping.IndentMode = LineWrappingIndentMode.Fixed;
		scintilla.LineWrapping.IndentSize = 4;
		scintilla.LineWrapping.Mode = LineWrappingMode.Char;
		scintilla.Margins[0].Width = 40;
		scintilla.Margins[1].Width = 0;
	}

	[Marked]
	public static Range CreateIndicatorRange(Scintilla scintilla, int indicator, int start, int length)
	{
		Range range = new Range(start, length, scintilla);
		range.SetIndicator(indicator);
		range.SetStyle(indicator);
		return range;
	}

	[Marked]
	public static void ApplyIndicatorStyle(Range range, int indicator)
	{
		range.SetIndicator(indicator);
		range.SetStyle(indicator);
	}

	[Marked]
	public static Range SelectCharAt(Scintilla scintilla, int start)
	{
		int column = scintilla.GetColumn(start);
		// End is the position of the next column on start's line, so the range covers the one
		// character at start.
		int end = scintilla.FindColumn(scintilla.Lines.FromPosition(start).Number, column + 1);
		var range = new Range(start, end, scintilla);
		range.Select();
		return range;
	}

	[Marked]
	public static void SetRangeText(Range range, string newText)
	{
		Range range2 = range;
		range2.Text = newText;
		range2.Select();
	}

	// 通过搜索缩小目标区间
	[Marked]
	public static Range FindStyleRunBetween(Scintilla scintilla, int indicator, int minPos, int maxPos)
	{
		// The argument order picks the direction: (3, 10) scans forward, (10, 3) scans backward
		// over the same span, and equal values return null.
		int startPos;
		int num;
		bool flag;
		// 确定三个参数
		if (minPos < maxPos)
		{
			startPos = minPos;
			num = maxPos;
			flag = false;
		}
		else
		{
			if (minPos <= maxPos)
			{
				return null;
			}
			startPos = maxPos;
			num = minPos;
			flag = true;
		}

		// 约定搜索区域
		int num2;
		if (startPos < 0)
		{
			startPos = 0;
		}
		int textLength = scintilla.TextLength;
		if (num > textLength)
		{
			num = textLength;
		}

		int i, key;
		StyleCollection styles = scintilla.Styles;
		var    finded = scintilla.Indicators[indicator].Search(new Range(startPos, num, scintilla));
		// Returns early when the indicator search finds nothing and neither end position has the
		// style.
		if (finded == null && styles.GetStyleAt(startPos) != indicator && styles.GetStyleAt(num - 1) != indicator)
			return null;

		if (!flag)
		{
			// 前搜索
			for (i = startPos; i < num; i++)
			{
				key = styles.GetStyleAt(i);
				if (key == indicator)
				{
					// A match at 7 gives Range(7, 8) unless later positions on the same line still
					// report column(7)+1. From here textLength holds the line number.
					minPos = i;
					maxPos = i + 1;

					textLength = scintilla.Lines.FromPosition(i).Number;
					num2 = scintilla.GetColumn(i) + 1;
					// Lets the extension loop test one position past the searched bound.
					++num;

					while (++i < num
						&& scintilla.GetColumn(i) == num2
						&& scintilla.Lines.FromPosition(i).Number == textLength)
					{
						maxPos = i;
					}

					if (minPos == maxPos)
						return null;
					return new Range(minPos, maxPos, scintilla);
				}
			}
		}
		else
		{
			// 后搜索
			for (i = num - 1; i >= startPos; i--)
			{
				key = styles.GetStyleAt(i);
				if (key == indicator)
				{
					// Both ends start one past the match. minPos then walks back over same-line
					// positions that share that column and steps back once more, so a match at 7
					// usually gives Range(7, 8).
					maxPos = minPos = ++i;

					textLength = scintilla.Lines.FromPosition(i).Number;
					num2 = scintilla.GetColumn(i);

					while (--i > startPos
						&& scintilla.GetColumn(i) == num2
						&& scintilla.Lines.FromPosition(i).Number == textLength)
					{
						minPos = i;
					}

					--minPos;
					return minPos != maxPos ? new Range(minPos, maxPos, scintilla) : null;
				}
			}
		}
		return null;
	}

	[Marked]
	public static List<Range> GetIndicatorRanges(Scintilla scintilla, int indicator)
	{
		Range searchRange = scintilla.GetRange(-1, -1);
		Range docRange = scintilla.GetRange();
		List<Range> findings = new List<Range>();

		INativeScintilla native = scintilla;

		// The first run comes from the native indicator start and end calls. It is kept only if
		// its start has the style, it is non-empty and it lies inside the document.
		int minPos = native.IndicatorStart(indicator, -1);

		if (scintilla.Styles.GetStyleAt(minPos) == indicator)
		{
			int num = native.IndicatorEnd(indicator, minPos);
			if (minPos >= 0 && minPos <= docRange.End && minPos != num)
			{
				searchRange = new Range(minPos, num, scintilla);
				findings.Add(searchRange);
			}
		}

		Indicator ind = scintilla.Indicators[indicator];
		// Each Search gets the last find as its starting point and the loop ends at the first
		// null. If no first run was kept, the loop starts from GetRange(-1, -1).
		while (searchRange != null)
		{
			searchRange = ind.Search(docRange, searchRange);
			if (searchRange != null)
				findings.Add(searchRange);
		}
		return findings;
	}
}
