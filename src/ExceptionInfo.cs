#region Imports

using System;

#endregion Imports

/// <summary>
/// 带出错位置与出错值的异常。
/// </summary>
[Serializable]
internal sealed class ExceptionInfo : Exception
{
    private readonly Location location;
    private readonly object value;

    /// <summary>
    /// 创建异常。
    /// </summary>
    /// <param name="message">消息。</param>
    /// <param name="location">出错位置。</param>
    /// <param name="value">出错的值。</param>
    /// <param name="innerException">内部异常。</param>
    public ExceptionInfo(string message, Location location, object value, Exception innerException) : base(message, innerException)
    {
        this.location = location;
        this.value = value;
    }

    /// <summary>
    /// 出错位置。
    /// </summary>
    public Location GetLocation() => location;

    /// <summary>
    /// 出错的值。
    /// </summary>
    public object GetValue() => value;

    /// <summary>
    /// 文件中的位置（行、列）。
    /// </summary>
    [Serializable]
    internal sealed class Location
    {
        private readonly string file;
        private readonly int line;
        private readonly int column;

        public Location(string file, int line, int column)
        {
            this.file = file;
            this.line = line;
            this.column = column;
        }

        /// <summary>
        /// 位置的文字描述。
        /// </summary>
        public string Describe() => file + "(" + line + "," + column + ")";
    }
}
