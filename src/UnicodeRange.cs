using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A named range of code points.
/// </summary>

public class UnicodeRange : IEnumerable<int>, IWordSource, IStateSource
{
  /// <summary>
  /// The <see cref="System.String" /> name of the range.
  /// </summary>

  private string name;

  /// <summary>
  /// The index starting the range.
  /// </summary>

  private int start;

  /// <summary>
  /// The number of code points in the range.
  /// </summary>

  private int count;

  /// <summary>
  /// The highest index covered by the range.  Calculated value.
  /// </summary>

  private int last;

  /// <summary>
  /// Tags 1, 2 and 3 must match the ones written by SaveState.
  /// </summary>
  internal UnicodeRange(IList<StateItem> items) : this(
    TlvHelper.GetValue<string>(items, 1), TlvHelper.GetValue<int>(items, 2), TlvHelper.GetValue<int>(items, 3))
  { }

  /// <summary>
  /// Constructs a range with the given name, start and length.
  /// </summary>

  public UnicodeRange(string name, int start, int count)
  {
    this.name = name;
    this.start = start;
    // For start 0x4E00 and count 10, last is 0x4E09. A count of 0 makes last equal start - 1, so
    // Covers is false for every index.
    this.last = start + count - 1;
    this.count = count;
  }

  /// <summary>
  /// The <see cref="System.String" /> name of the range.
  /// </summary>

  public string Name { get { return name; } }

  /// <summary>
  /// The index starting the range.
  /// </summary>

  public int Start { get { return start; } }

  /// <summary>
  /// The length of the range.
  /// </summary>

  public int Count { get { return count; } }

  /// <summary>
  /// Check if the index is covered by this range's length.
  /// </summary>

  public bool Covers(int index) { return index >= start && index <= last; }

  /// <summary>
  /// Returns a new range with the same name and the given start and length.
  /// </summary>

  internal UnicodeRange Slice(int newStart, int newCount) { return new UnicodeRange(name, newStart, newCount); }

  /// <summary>
  /// The calculated last value is not saved, because the constructor derives it again on load.
  /// </summary>
  void IStateSource.SaveState(IList<StateItem> items)
  {
    CollectionHelper.AddRange<StateItem>(items, new StateItem[]
    {
      new StateItem(1, name),
      new StateItem(2, start),
      new StateItem(3, count),
    });
  }

  /// <summary>
  /// <see cref="System.Collections.Generic.IEnumerable{System.Int32}"/>
  /// implementation.
  /// </summary>

  IEnumerator<int> IEnumerable<int>.GetEnumerator()
  { return new RangeEnumerator(this); }

  /// <summary>
  /// <see cref="System.Collections.IEnumerable"/>
  /// implementation.
  /// </summary>

  IEnumerator IEnumerable.GetEnumerator()
  { return new RangeEnumerator(this); }

  /// <summary>
  /// Enumerator over the code points of a <see cref="UnicodeRange" />.
  /// </summary>

  private sealed class RangeEnumerator : IEnumerator<int>
  {
    /// <summary>
    /// The first code point.
    /// </summary>

    private int first;

    /// <summary>
    /// The code point just after the last code point.
    /// </summary>

    private int end;

    /// <summary>
    /// The code point that the enumerator currently covers.
    /// </summary>

    private int current;

    /// <summary>
    /// Creates an enumerator positioned before the first code point of the range.
    /// </summary>

    public RangeEnumerator(UnicodeRange range)
    { first = range.Start; end = first + range.Count; current = first - 1; }

    /// <summary>
    /// Returns the code point that the enumerator is currently on.
    /// </summary>

    public int Current { get { return current; } }

    /// <summary>
    /// Before the first MoveNext, this returns first - 1.
    /// </summary>
    object IEnumerator.Current { get { return current; } }

    /// <summary>
    /// Does nothing at all.
    /// </summary>

    public void Dispose()
    { }

    /// <summary>
    /// Returns <c>true</c> if the enumerator currently has a valid <see cref="Current" /> result.
    /// </summary>

    public bool MoveNext()
    {
      // For start 5 and count 3, this yields 5, 6 and 7. After the end, current is pinned to end
      // so repeated calls keep returning false without creeping upward.
      if (++current < end) { return true; }

      current = end;
      return false;
    }

    /// <summary>
    /// Resets the enumerator back to its original beginning position.
    /// </summary>

    public void Reset()
    { current = first - 1; }
  }
}
