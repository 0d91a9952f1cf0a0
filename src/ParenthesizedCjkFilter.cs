/*
 * Rewrites text so characters whose Unihan block is not NoneCjk, and all surrogate pairs, become
 * "[u+code|char]" tags when outside parentheses; the character equal to the name's qmark code
 * stays bare. Non-empty lines are processed separately and joined with " || ".
 */
using System;
using System.Linq;
using System.Text;
using static Dict;

internal sealed class ParenthesizedCjkFilter : TextEscaper
{
    public ParenthesizedCjkFilter() : base() { }
    private static readonly char[] SplitChars = {'\r', '\n'};

    public override string Escape(string name, string text)
    {
        int qmark = CharCodes.GetQmarkCode(name);
        // Splitting on both '\r' and '\n' with RemoveEmptyEntries makes "\r\n" one break and drops
        // blank lines.
        string[] lines = text.Split(SplitChars, StringSplitOptions.RemoveEmptyEntries);
        string[] markedLines = new string[lines.Length];

        for (int i = 0; i < lines.Length; i++) {
            var sb = new System.Text.StringBuilder();
            bool inQuote = false;
            // '?' marks that no high surrogate is pending.
            var lastHiSurr = '?';

            // Only lines after the first get the separator, so "a\nb" becomes "a || b".
            if (i > 0) sb.Append(" || ");

            var line = lines[i];

            foreach (var c in line)
            {
                // An unpaired high surrogate is flushed unchanged before c is handled.
                if (lastHiSurr != '?' && !Char.IsLowSurrogate(c)) {
                    sb.Append(lastHiSurr);
                    lastHiSurr = '?';
                }
                // Parentheses do not nest: in "(a(b)c)" the first ')' ends quoting, so c is
                // checked normally.
                if (c == '(') {
                    inQuote = true;
                    sb.Append(c);
                    continue;
                } else if (c == ')') {
                    inQuote = false;
                    sb.Append(c);
                    continue;
                } else if (inQuote) {
                    sb.Append(c);
                    continue;
                }

                if (Char.IsLowSurrogate(c)) // second UTF16 surrogate
                {
                    if (lastHiSurr != '?') {
                        var uChar = Char.ConvertToUtf32(lastHiSurr, c);

                        // Pairs skip the block lookup, so any supplementary code point except
                        // qmark is tagged.
                        sb.Append(uChar == qmark ? lastHiSurr.ToString() + c : "[u+" + ValueConverter.FormatInt(uChar) + "|" + lastHiSurr + c + "]");
                    } else {
                        sb.Append(c);
                    }

                    lastHiSurr = '?';
                }
                else if (Char.IsHighSurrogate(c)) // first UTF16 surrogate
                {
                    lastHiSurr = c;
                }
                else if (UnihanBlocks.GetBlock(c) == UnihanBlock.NoneCjk)
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append(c == qmark ? c.ToString() : "[u+" + ValueConverter.FormatInt(c) + "|" + c.ToString() + "]");
                }
            }
            // Flushes a high surrogate left pending at the end of the line.
            if (lastHiSurr != '?') sb.Append(lastHiSurr);

            markedLines[i] = sb.ToString();
        }

        return String.Join("", markedLines);
    }

    public override string GetFormatName => "regAsc";

    public override bool CanEscape => true;
}
