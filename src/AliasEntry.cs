#region Imports

using System;

#endregion Imports

/// <summary>
/// 一个读音（音节）：声母、韵母与声调在各自表中的序号，合为一个码。
/// 码的位：声母序号 << 10 | 韵母序号 << 4 | 声调序号；-1 表示无效。
/// 序号 63 表示表中没有，声调 15 表示未标声调。
/// </summary>
internal abstract class AliasEntry : IComparable<AliasEntry>
{
    private int code = (63 << 10) | (63 << 4) | 15;

    /// <summary>
    /// 声母表。
    /// </summary>
    protected abstract string[] InitialsList { get; }

    /// <summary>
    /// 韵母表。
    /// </summary>
    protected abstract string[] SyllableList { get; }

    /// <summary>
    /// 声调名表。
    /// </summary>
    protected abstract string[] ToneList { get; }

    /// <summary>
    /// 由码创建读音。
    /// </summary>
    public static T FromCode<T>(int code) where T : AliasEntry, new()
    {
        T entry = new T();
        entry.code = code;
        return entry;
    }

    /// <summary>
    /// 同类的另一个读音。
    /// </summary>
    public virtual AliasEntry CreateWithTone(int code)
    {
        AliasEntry entry = (AliasEntry)MemberwiseClone();
        entry.code = code;
        return entry;
    }

    /// <summary>
    /// 读音的码；无效时为 -1。
    /// </summary>
    public int GetSyllable() => code;

    /// <summary>
    /// 声母序号。GetInitialIndex 是它的别名。
    /// </summary>
    public byte GetConsonantIndex() => (byte)((code >> 10) & 63);

    public byte GetInitialIndex() => GetConsonantIndex();

    /// <summary>
    /// 韵母序号。GetFinalIndex 是它的别名。
    /// </summary>
    public byte GetVowelIndex() => (byte)((code >> 4) & 63);

    public byte GetFinalIndex() => GetVowelIndex();

    /// <summary>
    /// 声调序号。
    /// </summary>
    public byte GetToneIndex() => (byte)(code & 15);

    public void SetTone(byte tone)
    {
        code = (code & ~15) | (tone & 15);
    }

    /// <summary>
    /// 声母。GetConsonant 是它的别名。
    /// </summary>
    public string Initial
    {
        get { return ItemAt(InitialsList, GetConsonantIndex()); }
        set { code = (code & ~(63 << 10)) | (IndexOf(InitialsList, value) << 10); }
    }

    public string GetConsonant() => Initial;

    /// <summary>
    /// 韵母。GetVowel 是它的别名。
    /// </summary>
    public string Final
    {
        get { return ItemAt(SyllableList, GetVowelIndex()); }
        set { code = (code & ~(63 << 4)) | (IndexOf(SyllableList, value) << 4); }
    }

    public string GetVowel() => Final;

    /// <summary>
    /// 显示用的韵母。
    /// </summary>
    public virtual string FinalText
    {
        get { return Final; }
        protected set { Final = value; }
    }

    /// <summary>
    /// 不带声调的拼写。
    /// </summary>
    public string GetSpelling() => Initial + Final;

    /// <summary>
    /// 声调名。
    /// </summary>
    public string Description() => ItemAt(ToneList, GetToneIndex());

    public int CompareTo(AliasEntry other) => code.CompareTo(other.code);

    public override string ToString() =>
        GetSpelling() + (GetToneIndex() < ToneList.Length ? (GetToneIndex() + 1).ToString() : string.Empty);

    private static string ItemAt(string[] list, int index) => index < list.Length ? list[index] : string.Empty;

    private static int IndexOf(string[] list, string value)
    {
        int index = Array.IndexOf(list, value);
        return index < 0 ? 63 : index;
    }
}
