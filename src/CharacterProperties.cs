#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 字符属性：简繁对应、异体、相似字、兼容汉字的标准形与笔画数，读自主数据包。
/// 标志位：1 有不同于自己的简体（繁体字），2 有不同于自己的繁体（简体字），4 有旁系异体，
/// 8 它也是自己的简体或繁体（转换有歧义）。
/// </summary>
internal sealed class CharacterProperties
{
    private Dictionary<int, int[]> simplified;
    private Dictionary<int, int[]> traditional;
    private Dictionary<int, int[]> semantic;
    private Dictionary<int, int[]> similar;
    private Dictionary<int, int[]> canonical;
    private readonly Dictionary<int, byte> strokes = new Dictionary<int, byte>();

    /// <summary>
    /// 从 ResourceLoader 当前的数据包读入各表。
    /// </summary>
    internal void Load()
    {
        simplified = ResourceLoader.LoadPairMap(StringTable.Get(1483877552));
        traditional = ResourceLoader.LoadPairMap(StringTable.Get(1483877563));
        semantic = ResourceLoader.LoadPairMap(StringTable.Get(1483877574));
        similar = ResourceLoader.LoadPairMap(StringTable.Get(1483877585));
        canonical = ResourceLoader.LoadPairMap(StringTable.Get(1483877596));
        foreach (KeyValuePair<int, int[]> pair in ResourceLoader.LoadPairMap(StringTable.Get(1483877607)))
            foreach (int code in pair.Value)
                strokes[code] = (byte)pair.Key;
    }

    private static int[] Others(Dictionary<int, int[]> map, int code)
    {
        int[] values;
        if (!map.TryGetValue(code, out values)) return CharCodes.EmptyCodes;
        return System.Array.FindAll(values, value => value != code);
    }

    /// <summary>
    /// 不同于自己的简体。GetDownLinks 是它的别名。
    /// </summary>
    public int[] GetSimplified(int code) => Others(simplified, code);

    public int[] GetDownLinks(int code) => GetSimplified(code);

    /// <summary>
    /// 不同于自己的繁体。GetUpLinks 是它的别名。
    /// </summary>
    public int[] GetTraditional(int code) => Others(traditional, code);

    public int[] GetUpLinks(int code) => GetTraditional(code);

    /// <summary>
    /// 旁系异体（语义异体）。
    /// </summary>
    public int[] GetSideLinks(int code) => Others(semantic, code);

    /// <summary>
    /// 兼容汉字的标准形；其它字为它自己。
    /// </summary>
    public int GetCanonical(int code)
    {
        int[] values;
        return canonical.TryGetValue(code, out values) ? values[0] : code;
    }

    public byte GetStrokeCount(int code)
    {
        byte count;
        strokes.TryGetValue(code, out count);
        return count;
    }

    public byte GetFlags(int code)
    {
        int[] values;
        int flags = (GetSimplified(code).Length > 0 ? 1 : 0) | (GetTraditional(code).Length > 0 ? 2 : 0) | (GetSideLinks(code).Length > 0 ? 4 : 0);
        if ((simplified.TryGetValue(code, out values) && System.Array.IndexOf(values, code) != -1)
            || (traditional.TryGetValue(code, out values) && System.Array.IndexOf(values, code) != -1))
            flags |= 8;
        return (byte)flags;
    }

    /// <summary>
    /// 是否有 mode 所选的关系（繁体、简体、旁系）。
    /// </summary>
    public bool HasLinks(int code, ByteMode mode) =>
        ((mode & ByteMode.Traditional) != 0 && GetTraditional(code).Length > 0)
        || ((mode & ByteMode.Simplified) != 0 && GetSimplified(code).Length > 0)
        || ((mode & ByteMode.Lateral) != 0 && GetSideLinks(code).Length > 0);

    public bool HasLinks(int code) => HasLinks(code, ByteMode.Traditional);

    public bool HasDownLinks(int code) => HasLinks(code, ByteMode.Simplified);

    /// <summary>
    /// 按 mode 选出的异体：Traditional 繁体、Simplified 简体、Lateral 旁系；含它自己，没有时为 null。
    /// </summary>
    public ICollection<int> GetVariants(int code, ByteMode mode)
    {
        List<int> variants = new List<int>();
        if ((mode & ByteMode.Traditional) != 0) variants.AddRange(GetTraditional(code));
        if ((mode & ByteMode.Simplified) != 0) variants.AddRange(GetSimplified(code));
        if ((mode & ByteMode.Lateral) != 0) variants.AddRange(GetSideLinks(code));
        if (variants.Count == 0) return null;
        variants.Insert(0, code);
        return new HashSet<int>(variants);
    }

    /// <summary>
    /// 字形相似的字（不含 mode 排除的字）；没有时为 null。
    /// </summary>
    public ICollection<int> GetSimilar(int code, ByteMode mode)
    {
        int[] values = System.Array.FindAll(Others(similar, code), value => !IsExcluded(value, mode));
        return values.Length > 0 ? values : null;
    }

    /// <summary>
    /// 按繁简范围排除：Traditional 排除只属简体的字，Simplified 排除只属繁体的字；其它范围不排除。
    /// </summary>
    public bool IsExcluded(int code, ByteMode mode)
    {
        int flags = GetFlags(code);
        if ((flags & 8) != 0) return false;
        if (mode == ByteMode.Traditional) return (flags & 3) == 2;
        if (mode == ByteMode.Simplified) return (flags & 3) == 1;
        return false;
    }

    /// <summary>
    /// 两个字相同，或是简繁、旁系异体。
    /// </summary>
    public bool Matches(int code, int pattern)
    {
        if (code == pattern) return true;
        ICollection<int> variants = GetVariants(pattern, ByteMode.All);
        return variants != null && variants.Contains(code);
    }
}
