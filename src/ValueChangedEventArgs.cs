using System;

/// <summary>
/// Holds event data about a changed value.
/// </summary>

public sealed class ValueChangedEventArgs : EventArgs
{
  private CharacterListView owner;

  private object payload;

  private CharacterColumnHeader target;

  private String label;

  private bool handled;

  /// <summary>
  /// A free-form value attached to the event.
  /// </summary>

  public String Tag;

  #region Constructor

  /// <summary>
  /// Returns an empty instance of the structure.
  /// </summary>

  public ValueChangedEventArgs() { }

  #endregion

  /// <summary>
  /// The list view that raised the event.
  /// </summary>

  public CharacterListView GetOwner() { return owner; }

  internal void SetOwner(CharacterListView value) { owner = value; }

  /// <summary>
  /// The object that was being worked on when the event was raised.
  /// </summary>

  public object GetPayload() { return payload; }

  internal void SetPayload(object value) { payload = value; }

  /// <summary>
  /// The column being worked on when the event was raised.
  /// </summary>

  public CharacterColumnHeader GetTarget() { return target; }

  internal void SetTarget(CharacterColumnHeader value) { target = value; }

  /// <summary>
  /// The label being worked on when the event was raised.
  /// </summary>

  public String GetLabel() { return label; }

  internal void SetLabel(String value) { label = value; }

  /// <summary>
  /// True if the event has been handled.
  /// </summary>

  public bool IsHandled() { return handled; }

  public void SetHandled(bool value) { handled = value; }
}
