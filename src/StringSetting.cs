using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds a single text value.
/// </summary>

public sealed class StringSetting : SettingsBase
{
  #region Fields

  /// <summary>
  /// This is null until SetText is called.
  /// </summary>
  private String text;

  #endregion

  #region Constructor

  /// <summary>
  /// Returns an empty instance of the class.
  /// </summary>

  public StringSetting() { }

  #endregion

  #region Methods

  public String GetText() { return text; }

  public void SetText(String value) { text = value; }

  #endregion
}

/// <summary>
/// A PRNG that implements the Xorshift algorithm:
/// http://en.wikipedia.org/wiki/Xorshift
/// </summary>

internal sealed class XorShiftRandom
{
  /// <summary>
  /// x
  /// </summary>

  private uint x;

  /// <summary>
  /// y
  /// </summary>

  private uint y;

  /// <summary>
  /// z
  /// </summary>

  private uint z;

  /// <summary>
  /// w
  /// </summary>

  private uint w;

  /// <summary>
  /// Buffered value for bit retrieval.
  /// </summary>

  private uint bitBuffer;

  /// <summary>
  /// Current mask for bit retrieval.
  /// </summary>

  private uint bitMask;

  /// <summary>
  /// Buffered value for byte retrieval.
  /// </summary>

  private uint byteBuffer;

  /// <summary>
  /// Counter for byte retrieval.
  /// </summary>

  private byte bytesLeft;

  /// <summary>
  /// Initializes a new instance of the class.  Uses a shared generator
  /// seeded with the system tick count as the random seed.
  /// </summary>

  public XorShiftRandom() { Reseed(seedSource.NextPositive()); }

  /// <summary>
  /// Initializes a new instance of the class by using the specified 
  /// seed value.
  /// </summary>

  public XorShiftRandom(int seed) { Reseed(seed); }

  /// <summary>
  /// Parameterless instances seed themselves from this shared generator, so two instances created
  /// within the same tick still get different seeds.
  /// </summary>
  static readonly XorShiftRandom seedSource = new XorShiftRandom(Environment.TickCount);

  /// <summary>
  /// Set the seed.
  /// </summary>

  public void Reseed(int seed)
  {
    // Only x depends on the seed. The sum of products wraps modulo 2^32, and unchecked stops it
    // from throwing in builds with overflow checking.
    x = unchecked((uint) (seed * 1431655781 + seed * 1183186591 + seed * 622729787 +
      seed * 338294347));

    /* Fixed nonzero state in case seed == 0. */
    y = 842502087;
    z = 3579807591;
    w = 273326509;

    // With bitMask at 1, the next NextBit call draws a fresh word instead of serving bits left
    // over from the old state.
    bitBuffer = 0;
    bitMask = 1;
  }

  /// <summary>
  /// Returns a nonnegative random number.
  /// </summary>

  public int NextRaw()
  {
    // Every method repeats this same xorshift step inline, so all of them advance one shared
    // sequence. Keep the copies identical.
    uint t = x ^ (x << 11);

    x = y;
    y = z;
    z = w;

    w = w ^ (w >> 19) ^ (t ^ (t >> 8));

    // Clearing the top bit gives 0..2147483647. A draw of exactly MaxValue is redrawn, so results
    // range from 0 to 2147483646.
    uint u = w & 0x7FFFFFFF;

    if (u == 0x7FFFFFFF) /* 0x7FFFFFFF = Int32.MaxValue. */
    { return NextRaw(); }

    return (int) u;
  }

  /// <summary>
  /// Returns a nonnegative random number less than the specified maximum.
  /// </summary>

  public int NextScaled(int maxValue)
  {
    // A maxValue of 0 is accepted and always yields 0.
    if (maxValue < 0)
    { throw new ArgumentOutOfRangeException(StringTable.Get(1483896640), maxValue, 
        StringTable.Get(1483896657)); }

    uint t = x ^ (x << 11);

    x = y;
    y = z;
    z = w;

    // The factor is 2^-31, so the masked word becomes a value in [0,1). For example, 2^30 gives
    // 0.5, and with maxValue 10 the result is 5. Truncation keeps the result below maxValue.
    return (int) (4.656612873077393E-10 *
      (int.MaxValue & (int) (w = w ^ (w >> 19) ^ (t ^ (t >> 8)))) * maxValue);
  }

  /// <summary>
  /// Returns a random number within a specified range.
  /// </summary>

  public int NextRange(int minValue, int maxValue)
  {
    if (minValue > maxValue)
    { throw new ArgumentOutOfRangeException(StringTable.Get(1483896640), maxValue, 
        StringTable.Get(1483896626)); }

    uint t = x ^ (x << 11);

    x = y;
    y = z;
    z = w;

    // The difference can wrap. With min -2000000000 and max 2000000000 it becomes -294967296, so
    // the fallback below is taken.
    int range = maxValue - minValue;

    // A range of 0 always returns minValue.
    if (range >= 0)
    { return minValue + (int) (4.656612873077393E-10 *
        (int.MaxValue & (int) (w = w ^ (w >> 19) ^ (t ^ (t >> 8)))) * range); }

    // When the range has wrapped, the full unsigned word times 2^-32 is scaled by the true width
    // computed in long.
    return minValue + (int) (2.3283064365386963E-10 *
      (w = w ^ (w >> 19) ^ (t ^ (t >> 8))) * ((long) maxValue - minValue));
  }

  /// <summary>
  /// Returns a random number between 0.0 and 1.0.
  /// </summary>

  public double NextDouble()
  {
    uint t = x ^ (x << 11);

    x = y;
    y = z;
    z = w;

    // The largest masked value, 2147483647, times 2^-31 stays below 1, so 1.0 is never returned.
    return 4.656612873077393E-10 *
      (int.MaxValue & (int) (w = w ^ (w >> 19) ^ (t ^ (t >> 8))));
  }

  /// <summary>
  /// Fill the array with a random array of bytes.
  /// </summary>

  public void NextBytes(byte[] buffer)
  {
    // The state is worked on in locals and must be written back at the end, or the next call would
    // repeat the same words.
    uint lx = x;
    uint ly = y;
    uint lz = z;
    uint lw = w;

    int pos = 0;
    // The loop writes 4 bytes at a time while at least 4 remain. For a length of 10, it writes 8
    // bytes and the tail writes the last 2. An empty buffer draws nothing.
    int limit = buffer.Length - 3;

    for (; pos < limit; )
    {
      uint s = lx ^ (lx << 11);

      lx = ly;
      ly = lz;
      lz = lw;

      lw = lw ^ (lw >> 19) ^ (s ^ (s >> 8));

      // Bytes are taken from each word low byte first.
      buffer[pos++] = (byte) lw;
      buffer[pos++] = (byte) (lw >> 8);
      buffer[pos++] = (byte) (lw >> 16);
      buffer[pos++] = (byte) (lw >> 24);
    }

    // The tail draws one whole word even when it uses only 1 to 3 bytes of it.
    if (pos < buffer.Length)
    {
      uint s = lx ^ (lx << 11);

      lx = ly;
      ly = lz;
      lz = lw;

      lw = lw ^ (lw >> 19) ^ (s ^ (s >> 8));

      buffer[pos++] = (byte) lw;

      if (pos < buffer.Length)
      {
        buffer[pos++] = (byte) (lw >> 8);

        if (pos < buffer.Length)
        {
          buffer[pos++] = (byte) (lw >> 16);

          if (pos < buffer.Length)
          {
            buffer[pos] = (byte) (lw >> 24);
          }
        }
      }
    }

    x = lx;
    y = ly;
    z = lz;
    w = lw;
  }

  /// <summary>
  /// Returns a random 32-bit unsigned integer number (0 - UInt32.MaxValue).
  /// </summary>

  public uint NextUInt()
  {
    uint t = x ^ (x << 11);

    x = y;
    y = z;
    z = w;

    return (w = w ^ (w >> 19) ^ (t ^ (t >> 8)));
  }

  /// <summary>
  /// Returns a non-negative random integer number.
  /// </summary>

  public int NextPositive()
  {
    uint t = x ^ (x << 11);

    x = y;
    y = z;
    z = w;

    // Unlike NextRaw, this can return int.MaxValue itself.
    return (int.MaxValue & (int) (w = w ^ (w >> 19) ^ (t ^ (t >> 8))));
  }

  /// <summary>
  /// Retrieve a random boolean.
  /// </summary>

  public bool NextBit()
  {
    uint t;

    // A mask of 1 or less means all 32 bits are used up or the generator was just reseeded. Bits
    // are served from the most significant bit down, and a 0 bit returns true.
    if (bitMask <= 1)
    {
      t = x ^ (x << 11);

      x = y;
      y = z;
      z = w;

      bitBuffer = w = w ^ (w >> 19) ^ (t ^ (t >> 8));

      bitMask = 0x80000000;
    }
    else
    {
      bitMask >>= 1;
    }

    return ((bitBuffer & bitMask) == 0);
  }

  /// <summary>
  /// Retrieve a random byte.
  /// </summary>

  public byte NextByte()
  {
    uint t;

    // bytesLeft goes 4, 2, 1, 0 on later calls, so each word yields four bytes: the low byte on
    // the draw, then three shifted bytes.
    if (0 == bytesLeft)
    {
      t = x ^ (x << 11);

      x = y;
      y = z;
      z = w;

      byteBuffer = w = w ^ (w >> 19) ^ (t ^ (t >> 8));

      bytesLeft = 4;

      return (byte) byteBuffer;
    }
    else
    {
      bytesLeft >>= 1;
      byteBuffer >>= 8;
    }

    return (byte) byteBuffer;
  }
}

/// <summary>
/// A named sequence of character codes.
/// </summary>

public sealed class CodeSequence
{
  /// <summary>
  /// The parsed codes.
  /// </summary>

  private int[] codes;

  /// <summary>
  /// True if the name was found to hold no valid codes.
  /// </summary>

  private bool invalid;

  /// <summary>
  /// The expected result count.  Calculated.
  /// </summary>

  private int combinationCount;

  /// <summary>
  /// The defining expression.
  /// </summary>

  private String name;

  private bool flagged;

  private RouteOptions options;

  /// <summary>
  /// Returns a sequence defined by the given expression.
  /// </summary>

  public CodeSequence(String name, bool flagged, RouteOptions options)
  { SetName(name); SetFlagged(flagged); SetOptions(options); }

  /// <summary>
  /// The defining expression.
  /// </summary>

  public String GetName() { return name; }

  private void SetName(String value) { name = value; }

  /// <summary>
  /// Returns the parsed codes as an array.
  /// </summary>

  internal int[] GetCodes()
  {
    // Once marked invalid, the name is never parsed again and every call returns EmptyCodes.
    if (invalid)
    {
      return CharCodes.EmptyCodes;
    }
    else if (codes == null)
    {
      // The codes are parsed lazily on the first call. The name is fixed after construction, so
      // the cached result stays consistent.
      codes = CharCodes.ToCodePoints(GetName());

      int length = codes.Length;

      if (length == 0)
      {
        invalid = true;
        return CharCodes.EmptyCodes;
      }

      // A single invalid code rejects the whole sequence and drops the parsed array.
      for (int k = length - 1; k >= 0; k--)
        if (!CharCodes.IsValidCode(codes[k]))
        {
          codes = null;
          invalid = true;
          return CharCodes.EmptyCodes;
        }
    }
    
    return CollectionHelper.Copy<int>(codes);
  }

  /// <summary>
  /// Calculates the expected number of results.
  /// </summary>

  internal int CountCombinations()
  {
    // Zero means not yet computed. For codes with 2, no variants (null) and 3 variants, the result
    // is 2 × 1 × 3 = 6. An invalid sequence yields 1.
    if (combinationCount != 0) { return combinationCount; }

    combinationCount = 1;

    int[] items = GetCodes();

    for (int i = 0; i < items.Length; i++)
      {
        ICollection<int> variants = ResourceLoader.GetVariants(items[i], ByteMode.All);

        if (variants != null)
        {
          combinationCount *= variants.Count;
        }
      }

    return combinationCount;
  }

  public bool IsFlagged() { return flagged; }

  private void SetFlagged(bool value) { flagged = value; }

  public RouteOptions GetOptions() { return options; }

  private void SetOptions(RouteOptions value) { options = value; }
}

/// <summary>
/// Provides event data about a changed context.
/// </summary>

public sealed class ContextChangedEventArgs : SelectionEventArgs
{
  private CharacterColumnHeader target;

  private ListContext context;

  /// <summary>
  /// This stays -1 until SetDepth is called.
  /// </summary>
  private int depth = -1;

  /// <summary>
  /// Returns an empty instance with no defined semantic content.
  /// </summary>

  public ContextChangedEventArgs() { }

  #region Properties

  /// <summary>
  /// The depth of the change.  Is -1 if undefined.
  /// </summary>

  public int GetDepth() { return depth; }

  internal void SetDepth(int value) { depth = value; }

  /// <summary>
  /// The column concerned.
  /// </summary>

  public CharacterColumnHeader GetTarget() { return target; }

  internal void SetTarget(CharacterColumnHeader value) { target = value; }

  /// <summary>
  /// The new context.
  /// </summary>

  public ListContext GetContext() { return context; }

  internal void SetContext(ListContext value) { context = value; }

  /// <summary>
  /// The value of the context, or <c>null</c> if there is none.
  /// </summary>

  public object GetContextValue()
  { return (GetContext() != null) ? GetContext().GetValue() : null; }
  #endregion
}
