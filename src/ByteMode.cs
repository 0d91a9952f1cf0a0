#region Imports

using System;

#endregion Imports

/// <summary>
/// 字形关系的范围：繁体、简体、两者、旁系（其它异体）或全部。可按位组合，窗体也以 0、1、2 直接转换。
/// </summary>
[Flags]
public enum ByteMode
{
    /// <summary>繁体。</summary>
    Traditional = 1,

    /// <summary>简体。</summary>
    Simplified = 2,

    /// <summary>繁体与简体。</summary>
    Both = Traditional | Simplified,

    /// <summary>旁系（其它异体字）。</summary>
    Lateral = 4,

    /// <summary>全部关系。</summary>
    All = Both | Lateral
}
