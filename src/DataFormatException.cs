#region Imports

using System;

#endregion Imports

/// <summary>
/// 数据文件的格式有误。
/// </summary>
[Serializable]
public class DataFormatException : Exception
{
    public DataFormatException(string message) : base(message) { }
}
