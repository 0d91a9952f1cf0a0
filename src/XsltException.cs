#region Imports

using System;

#endregion Imports

/// <summary>
/// 项目定义或提取规则有误。
/// </summary>
[Serializable]
public class XsltException : Exception
{
    public XsltException(string message) : base(message) { }

    /// <summary>
    /// 文件有误：消息后附文件路径。
    /// </summary>
    public XsltException(string message, string path) : base(message + " (" + path + ")") { }

    public XsltException(string message, Exception innerException) : base(message, innerException) { }
}
