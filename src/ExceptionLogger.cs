/*
 * Writes an exception's details to the debug output: a heading line, its location, its value with
 * that value's runtime type, and its inner exception, each formatted from a string table entry.
 */
#region Imports

using System.Diagnostics;

#endregion Imports

#region ExceptionLogger

/// <summary>
/// 输出异常的调试信息。
/// </summary>
internal sealed class ExceptionLogger
{

    void WriteDetails(ExceptionInfo semanticException) {
        Debug.WriteLine(StringTable.Get(1483896417));
        Debug.WriteLine(string.Format(StringTable.Get(1483896443), semanticException.GetLocation().Describe()));
        Debug.WriteLine(string.Format(StringTable.Get(1483896415), semanticException.GetValue(), semanticException.GetValue().GetType()));
        Debug.WriteLine(string.Format(StringTable.Get(1483896383), semanticException.InnerException));
    }
}

#endregion
