using System;

/// <summary>
/// Provides event data about a selected list entry.
/// </summary>

public class SelectionEventArgs : EventArgs
{
  #region Fields

  /// <summary>
  /// The list view raising the event.
  /// </summary>

  private CharacterListView owner;

  /// <summary>
  /// The list entry concerned.
  /// </summary>

  private ListEntry source;

  /// <summary>
  /// The setter is public so a handler can mark the event handled for the raiser to check
  /// afterwards.
  /// </summary>
  private bool handled;

  /// <summary>
  /// The index of the entry.  Is -1 when undefined.
  /// </summary>

  private int index = -1;

  /// <summary>
  /// The position of the entry.  Is -1 when undefined.
  /// </summary>

  private int position = -1;

  #endregion.

  #region Constructor

  /// <summary>
  /// Returns an empty instance with no defined semantic content.
  /// </summary>

  public SelectionEventArgs() { }

  #endregion

  #region Properties

  /// <summary>
  /// The list view that raised the event.
  /// </summary>

  public CharacterListView GetOwner() { return owner; }

  /// <summary>
  /// The setters are internal, so only the raising code fills these values.
  /// </summary>
  internal void SetOwner(CharacterListView value) { owner = value; }

  /// <summary>
  /// The list entry concerned.
  /// </summary>

  public ListEntry GetSource() { return source; }

  internal void SetSource(ListEntry value) { source = value; }

  /// <summary>
  /// The value of the list entry.
  /// </summary>

  public object GetSourceValue() { return GetSource().GetRowObject(); }

  /// <summary>
  /// The index of the entry.
  /// </summary>

  public int GetIndex() { return index; }

  /// <summary>
  /// If this is never called, the index keeps its -1 default meaning undefined; position behaves
  /// the same way.
  /// </summary>
  internal void SetIndex(int value) { index = value; }

  /// <summary>
  /// The position of the entry.
  /// </summary>

  public int GetPosition() { return position; }

  internal void SetPosition(int value) { position = value; }

  /// <summary>
  /// True if the event has been handled.
  /// </summary>

  public bool IsHandled() { return handled; }

  public void SetHandled(bool value) { handled = value; }

  #endregion
}
