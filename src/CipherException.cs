#region Imports

using System;

#endregion Imports

/// <summary>
/// 加密或解密失败（缺少密码、密码不符）。
/// </summary>
[Serializable]
public class CipherException : Exception
{
    public CipherException(string message) : base(message) { }
}
