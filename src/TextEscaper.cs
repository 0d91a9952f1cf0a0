using System;
using System.Text;
using System.Xml.XPath;

/// <summary>
/// Base class for a text converter.
/// </summary>

public abstract class TextEscaper
{
  /// <summary>
  /// Converts the input text.
  /// </summary>

  public abstract String Escape(String name, String text);

  /// <summary>
  /// Gets the name of this conversion.
  /// </summary>

  public abstract String GetFormatName { get; }

  public abstract bool CanEscape { get; }

  /// <summary>
  /// Initializes the generic converter.
  /// </summary>

  protected TextEscaper() { }

  /// <summary>
  /// Returns the separator characters.
  /// </summary>

  public static Char[] GetWhitespaceChars()
  { return new Char[] { ' ' }; }

  /// <summary>
  /// Factory method for creating converters.
  /// </summary>

  public static TextEscaper Create(String name)
  {
    // The names are compared with ==, which is ordinal and case-sensitive.
    if (name != null)
    {
      if (name == StringTable.Get(1483918497))
      {
        return new PinyinEscaper();
      }
      if (name == StringTable.Get(1483918083))
      {
        return new JyutpingEscaper();
      }
      if (name == StringTable.Get(1483913207))
      {
        return new MultilineEscaper();
      }
      if (name == StringTable.Get(1483896776))
      {
        return new HighlightEscaper();
      }
      if (name == StringTable.Get(1483896793))
      {
        return new CjkEscaper();
      }
      if (name == StringTable.Get(1483896764))
      {
        return new RawHtmlEscaper();
      }
      if (name == StringTable.Get(1483907221))
      {
        return new PlainTextEscaper();
      }
      if (name == StringTable.Get(1483923689))
      {
        return new ParenthesizedCjkFilter();
      }
    }

    // A null or empty name returns null, and so does this one reserved name. Any other unmatched
    // name must use the prefixed form below or it throws FormatException.
    if (!String.IsNullOrEmpty(name) && name != StringTable.Get(1483907214))
    {
      if (name.StartsWith(StringTable.Get(1483896707)))
      {
        // The text after the prefix is split on commas and parsed with Int32.Parse, so a
        // non-numeric part throws there. Counts other than 2 or 4 fall through to the throw.
        int[] index = Array.ConvertAll<String, int>(
          name.Substring(StringTable.Get(1483896707).Length).Split(new Char[] { ',' }), Int32.Parse);

        if (index.Length == 2)
        {
          return new CodeRangeEscaper(index[0], index[1]);
        }
        else if (index.Length == 4)
        {
          return new CodeRangeEscaper(index[0], index[1], index[2], index[3]);
        }
      }

      throw new FormatException(StringTable.Get(1483896722) + name);
    }

    return null;
  }
}

/// <summary>
/// Marks up CJK characters, private-use characters and surrogate pairs with
/// their code points, leaving other text and text in parentheses as it is.
/// </summary>

internal sealed class CjkEscaper : TextEscaper
{
  /// <summary>
  /// Default constructor.
  /// </summary>

  public CjkEscaper() { }

  public override bool CanEscape { get { return true; } }

  /// <summary>
  /// Produces the final string output of this converter.
  /// </summary>

  public override String Escape(String name, String input)
  {
    StringBuilder sb = new StringBuilder();
    // Parentheses do not nest: any ')' ends the region.
    bool inParent = false;

    // '?' marks that no high surrogate is pending. Only high surrogates are ever stored here, so
    // an input '?' cannot be mistaken for a pending one.
    Char surrogatePair = '\u003F';

    foreach (Char ch in input)
    {
      // A pending high surrogate not followed by a low one is emitted unchanged before the current
      // character is handled.
      if (surrogatePair != '\u003F' && !Char.IsLowSurrogate(ch))
      {
        sb.Append(surrogatePair);
        surrogatePair = '\u003F';
      }
      if (ch == '(')
      {
        inParent = true;
        sb.Append(ch);
      }
      else if (ch == ')')
      {
        inParent = false;
        sb.Append(ch);
      }
      else if (inParent)
      {
        sb.Append(ch);
      }
      else if (Char.IsLowSurrogate(ch))
      {
        if (surrogatePair != '\u003F')
        {
          int codePoint = Char.ConvertToUtf32(surrogatePair, ch);

          sb.Append(StringTable.Get(1483912416) + ValueConverter.FormatInt(codePoint) +
            StringTable.Get(1483912338) + surrogatePair + ch + StringTable.Get(1483912347));
        }
        else
        {
          // A low surrogate with no preceding high one is passed through as is.
          sb.Append(ch);
        }

        surrogatePair = '\u003F';
      }
      else if (Char.IsHighSurrogate(ch))
      {
        surrogatePair = ch;
      }
      else
      {
        // The private-use check comes first, so those characters get their own markup even if the
        // block lookup would class them otherwise.
        if (UnihanBlocks.PrivateUse.Covers(ch))
        {
          sb.Append(StringTable.Get(1483896683) + ((int) ch).ToString(StringTable.Get(1483896688)) +
            StringTable.Get(1483896696) + ValueConverter.FormatInt(ch) + StringTable.Get(1483909296));
        }
        else if (UnihanBlocks.GetBlock(ch) == Dict.UnihanBlock.NoneCjk)
        {
          sb.Append(ch);
        }
        else
        {
          sb.Append(StringTable.Get(1483912416) + ValueConverter.FormatInt(ch) +
            StringTable.Get(1483912338) + ch.ToString() + StringTable.Get(1483912347));
        }
      }
    }
    // A high surrogate left at the end of the input is flushed unchanged.
    if (surrogatePair != '\u003F')
    {
      sb.Append(surrogatePair);
    }

    return sb.ToString();
  }

  /// <summary>
  /// Gets the name of this conversion.
  /// </summary>

  public override String GetFormatName { get { return StringTable.Get(1483896793); } }
}
