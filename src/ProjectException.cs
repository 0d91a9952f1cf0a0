/*
 * An exception that carries an optional project file path, which binary serialization keeps under
 * the key "file". Only the constructor that takes an ISystemFile sets the path; with any other
 * constructor, or a null file, FilePath stays null.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ProjectException : Exception
{
    private string m_filePath;

    public ProjectException() : base() { }

    public ProjectException(string message) : base(message) { }

    public ProjectException(string message, ISystemFile file) : base(message)
    {
        if (file != null) m_filePath = file.FullPath;
    }

    public ProjectException(string message, System.Exception exception) : base(message, exception) { }

    protected ProjectException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        if (info != null)
            m_filePath = info.GetString("file");
    }

    public string FilePath
    {
        get { return m_filePath; }
    }

    /// <summary>
    /// The path is added before the base data is written, and the deserializing constructor reads
    /// it back from the same SerializationInfo.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null) throw new ArgumentNullException("info");
        info.AddValue("file", m_filePath);

        base.GetObjectData(info, context);
    }
}
