using System;

/// <summary>
/// Functions and properties dealing with Unihan codepoints.
/// </summary>

[Marked]
internal static class UnihanBlocks
{
  /// <summary>
  /// The main block of unified CJK code points, U+4E00 through U+9FFF
  /// inclusive, 20,992 code points.
  /// </summary>

  public static readonly UnicodeRange UnifiedCjk =
    new UnicodeRange(StringTable.Get(1483904802), 0x4E00, 0x9FFF - 0x4E00 + 1);

  /// <summary>
  /// Extension A, U+3400 through U+4DBF inclusive, 6,592 code points.
  /// </summary>

  public static readonly UnicodeRange ExtensionA = 
    new UnicodeRange(StringTable.Get(1483904821), 0x3400, 0x4DBF - 0x3400 + 1);

  /// <summary>
  /// Extension B, U+20000 through U+2A6DF inclusive, 42,720 code points.
  /// </summary>
  
  public static readonly UnicodeRange ExtensionB =
    new UnicodeRange(StringTable.Get(1483904772), 0x20000, 0x2A6DF - 0x20000 + 1);

  /// <summary>
  /// Extension C, U+2A700 through U+2B73F inclusive, 4,160 code points.
  /// </summary>

  public static readonly UnicodeRange ExtensionC =
    new UnicodeRange(StringTable.Get(1483904791), 0x2A700, 0x2B73F - 0x2A700 + 1);

  /// <summary>
  /// Extension D, U+2B740 through U+2B81F inclusive, 224 code points.
  /// </summary>

  public static readonly UnicodeRange ExtensionD =
    new UnicodeRange(StringTable.Get(1483892966), 0x2B740, 0x2B81F - 0x2B740 + 1);

  /// <summary>
  /// Compatibility ideographs, U+F900 through U+FAFF inclusive,
  /// 512 code points.
  /// </summary>

  public static readonly UnicodeRange CompatibilityIdeographs =
    new UnicodeRange(StringTable.Get(1483892969), 0xF900, 0xFAFF - 0xF900 + 1);

  /// <summary>
  /// Compatibility ideographs supplement, U+2F800 through U+2FA1F inclusive,
  /// 544 code points.
  /// </summary>

  public static readonly UnicodeRange CompatibilitySupplement =
    new UnicodeRange(StringTable.Get(1483892984), 0x2F800, 0x2FA1F - 0x2F800 + 1);

  /// <summary>
  /// Ideographic description characters, U+2FF0 through U+2FFB inclusive,
  /// 12 code points.
  /// </summary>

  public static readonly UnicodeRange IdeographicDescription =
    new UnicodeRange(StringTable.Get(1483884625), 0x2FF0, 0x2FFB - 0x2FF0 + 1);

  /// <summary>
  /// CJK strokes, U+31C0 through U+31E3 inclusive, 36 code points.
  /// </summary>

  public static readonly UnicodeRange CjkStrokes =
    new UnicodeRange(StringTable.Get(1483884586), 0x31C0, 0x31E3 - 0x31C0 + 1);

  /// <summary>
  /// Private use area, U+E000 through U+F8FF inclusive, 6,400 code points.
  /// </summary>

  public static readonly UnicodeRange PrivateUse =
    new UnicodeRange(StringTable.Get(1483884605), 0xE000, 0xF8FF - 0xE000 + 1);

  /// <summary>
  /// CJK radicals supplement, U+2E80 through U+2EF3 inclusive, 116 code points.
  /// </summary>

  public static readonly UnicodeRange RadicalsSupplement =
    new UnicodeRange(StringTable.Get(1483884556), 0x2E80, 0x2EF3 - 0x2E80 + 1);

  /// <summary>
  /// A listing of the names of the main blocks, in the order of
  /// <see cref="GetMainBlocks" />.
  /// </summary>

  public static String[] GetMainBlockNames()
  {
    return new String[]
    {
      StringTable.Get(1483904802),
      StringTable.Get(1483904821),
      StringTable.Get(1483904772),
      StringTable.Get(1483904791),
      StringTable.Get(1483892966),
      StringTable.Get(1483892969),
      StringTable.Get(1483892984),
    };
  }

  /// <summary>
  /// A listing of the ranges of the main blocks.
  /// </summary>

  public static UnicodeRange[] GetMainBlocks()
  {
    return new UnicodeRange[]
    {
      UnifiedCjk,
      ExtensionA,
      ExtensionB,
      ExtensionC,
      ExtensionD,
      CompatibilityIdeographs,
      CompatibilitySupplement,
    };
  }

  /// <summary>
  /// A listing of the ranges of the unified blocks.
  /// </summary>

  public static UnicodeRange[] GetCoreBlocks()
  {
    return new UnicodeRange[]
    {
      UnifiedCjk,
      ExtensionA,
      ExtensionB,
      ExtensionC,
      ExtensionD,
    };
  }

  /// <summary>
  /// A listing of radical names.
  /// </summary>

  public static String[] GetRadicalNames()
  {
    return new String[]
    {
      StringTable.Get(1483896604),
      StringTable.Get(1483884771),
      StringTable.Get(1483884790),
      StringTable.Get(1483884795),
      StringTable.Get(1483884748),
      StringTable.Get(1483884765),
      StringTable.Get(1483884714),
      StringTable.Get(1483884731),
      StringTable.Get(1483884680),
      StringTable.Get(1483884699),
      StringTable.Get(1483884650),
      StringTable.Get(1483884669),
    };
  }

  #region Functions

  /// <summary>
  /// Shifts the parameter to its relative CJK offset returning -1 if no range
  /// supports it.
  /// </summary>

  public static int ToRelativeIndex(int codePoint)
  {
    if ((codePoint > 0x4DFF) && (codePoint < 0xA000))
    {
      return (codePoint - 0x4E00);
    }
    else if ((codePoint > 0x33FF) && (codePoint < 0x4DC0))
    {
      return (codePoint + 0x1E00);
    }
    else if ((codePoint > 0x1FFFF) && (codePoint < 0x2A6E0))
    {
      return (codePoint - 0x19440);
    }
    else if ((codePoint > 0x2A6FF) && (codePoint < 0x2B740))
    {
      return (codePoint - 0x19460);
    }
    else if ((codePoint > 0x2B73F) && (codePoint < 0x2B820))
    {
      return (codePoint - 0x19460);
    }
    else if ((codePoint > 0xF8FF) && (codePoint < 0xFB00))
    {
      return (codePoint + 0x2AC0);
    }
    else if ((codePoint > 0x2F7FF) && (codePoint < 0x2FA20))
    {
      return (codePoint - 0x1D240);
    }

    return -1;
  }

  /// <summary>
  /// Returns the Unicode codepoint at the relative offset specified; -1 if empty.
  /// </summary>

  public static int FromRelativeIndex(int index)
  {
    if ((index > -1) && (index < 0x5200))
    {
      return (index + 0x4E00);
    }
    else if ((index > 0x51FF) && (index < 0x6BC0))
    {
      return (index - 0x1E00);
    }
    else if ((index > 0x6BBF) && (index < 0x112A0))
    {
      return (index + 0x19440);
    }
    else if ((index > 0x1129F) && (index < 0x122E0))
    {
      return (index + 0x19460);
    }
    else if ((index > 0x122DF) && (index < 0x123C0))
    {
      return (index + 0x19460);
    }
    else if ((index > 0x123BF) && (index < 0x125C0))
    {
      return (index - 0x2AC0);
    }
    else if ((index > 0x125BF) && (index < 0x127E0))
    {
      return (index + 0x1D240);
    }

    return -1;
  }

  /// <summary>
  /// True if the parameter lies in one of the compatibility ideograph blocks.
  /// </summary>

  [Marked]
  public static bool IsCompatibilityIdeograph(int codePoint)
  {
    return ((codePoint > 0xF8FF) && (codePoint < 0xFB00)) ||
      ((codePoint > 0x2F7FF) && (codePoint < 0x2FA20));
  }

  /// <summary>
  /// Returns the Unihan codepoint block of the parameter;
  /// returns <see cref="Dict.UnihanBlock.NoneCjk" /> if a non-Hanzi codepoint.
  /// </summary>

  [Marked]
  public static Dict.UnihanBlock GetBlock(int codePoint)
  {
    if ((codePoint > 0x4DFF) && (codePoint < 0xA000))
    {
      return Dict.UnihanBlock.UnifiedCjk;
    }
    else if ((codePoint > 0x33FF) && (codePoint < 0x4DC0))
    {
      return Dict.UnihanBlock.ExtA;
    }
    else if ((codePoint > 0x1FFFF) && (codePoint < 0x2A6E0))
    {
      return Dict.UnihanBlock.ExtB;
    }
    else if ((codePoint > 0x2A6FF) && (codePoint < 0x2B740))
    {
      return Dict.UnihanBlock.ExtC;
    }
    else if ((codePoint > 0x2B73F) && (codePoint < 0x2B820))
    {
      return Dict.UnihanBlock.ExtD;
    }
    else if ((codePoint > 0xF8FF) && (codePoint < 0xFB00))
    {
      return Dict.UnihanBlock.Compatible;
    }
    else if ((codePoint > 0x2F7FF) && (codePoint < 0x2FA20))
    {
      return Dict.UnihanBlock.ExtCompatible;
    }

    return Dict.UnihanBlock.NoneCjk;
  }

  /// <summary>
  /// Returns the Unihan codepoint block by a name listed in
  /// <see cref="GetMainBlockNames" />.
  /// </summary>

  [Marked]
  public static Dict.UnihanBlock ParseBlock(String name)
  {
    if (name == StringTable.Get(1483904802)) return Dict.UnihanBlock.UnifiedCjk;
    if (name == StringTable.Get(1483892969)) return Dict.UnihanBlock.Compatible;
    if (name == StringTable.Get(1483892984)) return Dict.UnihanBlock.ExtCompatible;
    if (name == StringTable.Get(1483904821)) return Dict.UnihanBlock.ExtA;
    if (name == StringTable.Get(1483904772)) return Dict.UnihanBlock.ExtB;
    if (name == StringTable.Get(1483904791)) return Dict.UnihanBlock.ExtC;
    if (name == StringTable.Get(1483892966)) return Dict.UnihanBlock.ExtD;

    return Dict.UnihanBlock.NoneCjk;
  }

  /// <summary>
  /// Returns the name of the Unihan codepoint block.
  /// </summary>

  [Marked]
  public static String GetBlockName(
    Dict.UnihanBlock block)
  {
    switch (block)
    {
      case Dict.UnihanBlock.UnifiedCjk:
      { return StringTable.Get(1483904802); }
      case Dict.UnihanBlock.Compatible:
      { return StringTable.Get(1483892969); }
      case Dict.UnihanBlock.ExtCompatible:
      { return StringTable.Get(1483892984); }
      case Dict.UnihanBlock.ExtA:
      { return StringTable.Get(1483904821); }
      case Dict.UnihanBlock.ExtB:
      { return StringTable.Get(1483904772); }
      case Dict.UnihanBlock.ExtC:
      { return StringTable.Get(1483904791); }
      case Dict.UnihanBlock.ExtD:
      { return StringTable.Get(1483892966); }
    }

    return /* UnihanBlock.NoneCjk. */ StringTable.Get(1483884620);
  }

  /// <summary>
  /// Returns the name of the Unihan block containing the code point.
  /// </summary>

  [Marked]
  public static String GetBlockNameOf(int codePoint)
  { return GetBlockName(GetBlock(codePoint)); }

  #endregion
}
