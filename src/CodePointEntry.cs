#region Imports

using System;

#endregion Imports

/// <summary>
/// 一个码点及其重复级别（0 至 3，部件出现的次数减一；索引中为变体级别）。
/// 键为 3 字节：级别 << 22 | 码点，与数据文件中的键相同。
/// </summary>
internal struct CodePointEntry : IComparable<CodePointEntry>, IEquatable<CodePointEntry>
{
    private readonly int key;

    public CodePointEntry(byte count, int code)
    {
        key = (count << 22) | code;
    }

    public static explicit operator CodePointEntry(int code) => new CodePointEntry(0, code);

    /// <summary>
    /// 由 3 字节键还原。
    /// </summary>
    public static CodePointEntry FromKey(int key) => new CodePointEntry((byte)(key >> 22), key & 0x3FFFFF);

    public int GetKey() => key;

    public int GetCode() => key & 0x3FFFFF;

    /// <summary>
    /// 级别。GetVariant 与 GetLevel 是它的别名。
    /// </summary>
    public byte GetCount() => (byte)(key >> 22);

    public byte GetVariant() => GetCount();

    public byte GetLevel() => GetCount();

    public int CompareTo(CodePointEntry other) => key.CompareTo(other.key);

    public bool Equals(CodePointEntry other) => key == other.key;

    public override bool Equals(object obj) => obj is CodePointEntry other && Equals(other);

    public override int GetHashCode() => key;
}
