using System;
using System.Runtime.Serialization;

/// <summary>
/// An internal processing exception.
/// </summary>

[Serializable()]
internal sealed class ProcessingException : Exception
{
  public ProcessingException() { }
  public ProcessingException(string message) : base(message) { }
  public ProcessingException(string message, Exception innerException)
    : base(message, innerException) { }
  private ProcessingException(SerializationInfo info, StreamingContext context)
    : base(info, context) { }
}

/// <summary>
/// Provides event data before the check state of a column changes.
/// </summary>

public sealed class CheckStateCancelEventArgs : System.ComponentModel.CancelEventArgs
{
  #region Fields

  private CharacterColumnHeader target;

  private System.Windows.Forms.CheckState checkState;

  #endregion

  #region Constructor

  /// <summary>
  /// Returns an empty instance of the class.
  /// </summary>

  public CheckStateCancelEventArgs() { }

  #endregion

  #region Methods

  public CharacterColumnHeader GetTarget() { return target; }
  internal void SetTarget(CharacterColumnHeader value) { target = value; }
  public System.Windows.Forms.CheckState GetCheckState() { return checkState; }
  public void SetCheckState(System.Windows.Forms.CheckState value) { checkState = value; }

  #endregion
}
