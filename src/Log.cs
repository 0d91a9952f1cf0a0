/*
 * Writes debug trace lines prefixed with the current local time and its milliseconds.
 */
#region Imports

using System;
using System.Diagnostics;

#endregion Imports

/// <summary>
/// 调试辅助类。
/// </summary>
internal static class Log
{
    /// <summary>
    /// 输出调试信息。
    /// </summary>
    /// <param name="message">信息。</param>
    [Conditional("DEBUG")]
    public static void TraceLine(string message)
    {
        // Calls to TraceLine are removed when DEBUG is not defined, so their arguments are not
        // evaluated either.
        Debug.WriteLine(string.Concat(
            DateTime.Now.ToLongTimeString(),
            StringTable.Get(1483921652),
            DateTime.Now.Millisecond.ToString(StringTable.Get(1483887505)),
            StringTable.Get(1483925913),
            message));
    }
}
