#region Imports

using System;

#endregion Imports

/// <summary>
/// 中文数字的写法选项。
/// </summary>
[Flags]
internal enum NumeralOptions
{
    /// <summary>简体字（万、亿的简体写法）。</summary>
    SimplifiedChinese = 1,

    /// <summary>大写（财务）数字。</summary>
    Financial = 2,

    /// <summary>零写作“○”。</summary>
    CircleOnZero = 4,

    /// <summary>逐位直读，不加单位。</summary>
    Direct = 8
}
