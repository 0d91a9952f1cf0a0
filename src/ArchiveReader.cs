/*
 * Opens an archive file for reading and releases it on disposal. OpenArchive creates the
 * FileStream, marks the reader as owning it and records the file's full path. Dispose(bool) later
 * flushes pending changes first, but only when the reader was modified and is not read-only, and
 * then closes the stream.
 */
#region Imports

using System;
using System.IO;

#endregion Imports

/// <summary>
/// 档案包读取器。
/// </summary>
public sealed partial class ArchiveReader : IDisposable
{
    #region Factory

    public static ArchiveReader OpenArchive(string filePath) {
        Log.TraceLine(StringTable.Get(1483877092) + filePath);
        var fs = new FileStream(filePath,
            FileMode.Open, FileAccess.Read);
        var archive = new ArchiveReader(fs, 4);
        // Dispose flushes and closes the stream only when this flag is set, so a reader built
        // without it leaves the stream open.
        archive.ownsStream = true;
        archive.SetPath(Path.GetFullPath(filePath));
        archive.SetStream(fs);
        return archive;
    }

    #endregion Factory

    #region DisposeHelper

    protected void Dispose(bool disposing) {
        if (!disposed)
        {
            if (disposing && ownsStream)
            {
                try
                {
                    if (modified && !readOnly)
                    {
                        Flush();
                        Log.TraceLine(StringTable.Get(1483877213) + entryCount);
                        Log.TraceLine(StringTable.Get(1483877161) + dataLength);
                    }
                }
                catch (Exception ex)
                {
                    Log.TraceLine(StringTable.Get(1483877125) + ex.ToString());
                }
                finally
                {
                    // This sits in finally so the stream is closed even when Flush throws; that
                    // exception is only traced, not rethrown.
                    baseStream.Dispose();
                }
            }
            disposed = true;
        }
    }

    #endregion DisposeHelper
}
