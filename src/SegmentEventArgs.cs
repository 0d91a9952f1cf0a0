using System;

/// <summary>
/// Provides event data about two segments.  This class cannot be
/// inherited.
/// </summary>

public sealed class SegmentEventArgs : EventArgs
{
  /// <summary>
  /// Unlike the segment setters, this setter is public, so a handler can change the pending state
  /// that the raiser reads back.
  /// </summary>
  private bool pending;

  /// <summary>
  /// The first and second fields describe two segments independently. Start and end are stored as
  /// given, with no ordering between them enforced here.
  /// </summary>
  private TextSegment first;

  private SegmentKind firstKind;

  private int firstStart;

  private int firstEnd;

  private GroupMember firstNode;

  private TextSegment second;

  private SegmentKind secondKind;

  private int secondStart;

  private int secondEnd;

  private GroupMember secondNode;

  /// <summary>
  /// Returns an empty instance of the class.
  /// </summary>

  public SegmentEventArgs() { }

  #region Properties

  /// <summary>
  /// True if the event is still pending.
  /// </summary>

  public bool IsPending() { return pending; }

  public void SetPending(bool value) { pending = value; }

  /// <summary>
  /// The first segment.
  /// </summary>

  public TextSegment GetFirst() { return first; }

  /// <summary>
  /// The segment setters are internal, so only code in this assembly fills the data and handlers
  /// can only read it.
  /// </summary>
  internal void SetFirst(TextSegment value) { first = value; }

  /// <summary>
  /// The kind of the first segment.
  /// </summary>

  public SegmentKind GetFirstKind() { return firstKind; }

  internal void SetFirstKind(SegmentKind value) { firstKind = value; }

  /// <summary>
  /// The start of the first segment.
  /// </summary>

  public int GetFirstStart() { return firstStart; }

  internal void SetFirstStart(int value) { firstStart = value; }

  /// <summary>
  /// The end of the first segment.
  /// </summary>

  public int GetFirstEnd() { return firstEnd; }

  internal void SetFirstEnd(int value) { firstEnd = value; }

  /// <summary>
  /// The node of the first segment.
  /// </summary>

  public GroupMember GetFirstNode() { return firstNode; }

  /// <summary>
  /// The node may stay null if the raiser never sets it; ToString formats it like any other
  /// argument.
  /// </summary>
  internal void SetFirstNode(GroupMember value) { firstNode = value; }

  /// <summary>
  /// The second segment.
  /// </summary>

  public TextSegment GetSecond() { return second; }

  internal void SetSecond(TextSegment value) { second = value; }

  /// <summary>
  /// The kind of the second segment.
  /// </summary>

  public SegmentKind GetSecondKind() { return secondKind; }

  internal void SetSecondKind(SegmentKind value) { secondKind = value; }

  /// <summary>
  /// The start of the second segment.
  /// </summary>

  public int GetSecondStart() { return secondStart; }

  internal void SetSecondStart(int value) { secondStart = value; }

  /// <summary>
  /// The end of the second segment.
  /// </summary>

  public int GetSecondEnd() { return secondEnd; }

  internal void SetSecondEnd(int value) { secondEnd = value; }

  /// <summary>
  /// The node of the second segment.
  /// </summary>

  public GroupMember GetSecondNode() { return secondNode; }

  internal void SetSecondNode(GroupMember value) { secondNode = value; }

  #endregion

  #region Methods

  /// <summary>
  /// Returns the first segment's values as a string.
  /// </summary>

  public override String ToString()
  { return String.Format(StringTable.Get(1483892277), first, firstKind, firstStart, firstEnd, firstNode); }

  #endregion
}
