#region Imports

using System;
using System.Collections.Generic;
using System.Text;

#endregion Imports

/// <summary>
/// 资源加载器：数据包、字符属性与按字取得的数据。
/// </summary>
internal static partial class ResourceLoader
{
    private static ArchiveReader mainArchive;
    private static ArchiveReader archive;
    private static CharacterProperties properties;
    private static Record[] records;
    private static Dictionary<int, CharacterInfo> codePointData;

    static ResourceLoader()
    {
        Initialize();
        properties.Load();
    }

    #region Packages

    /// <summary>
    /// 打开数据文件夹中的数据包。
    /// </summary>
    /// <param name="name">数据包文件名。</param>
    public static ArchiveReader OpenPackage(string name) => ArchiveReader.OpenArchive(ArchiveReader.DataDirectory + name);

    /// <summary>
    /// 以后的表从这个数据包读取。
    /// </summary>
    public static void UseArchive(ArchiveReader value) => archive = value;

    public static ArchiveReader GetArchive() => archive;

    /// <summary>
    /// 用户索引文件的路径。
    /// </summary>
    public static string GetUserIndexPath() => ArchiveReader.DataDirectory + StringTable.Get(1483877071);

    /// <summary>
    /// 索引文件中的一栏：一个字时为它的码点，否则为 0。
    /// </summary>
    public static int ParseKey(string field) => CharCodes.IsSingleCodePoint(field) ? CharCodes.ToCodePoint(field) : 0;

    /// <summary>
    /// 码点是否可用（不为 0）。
    /// </summary>
    public static bool IsKeyUsed(int key) => key != 0;

    #endregion Packages

    #region Properties

    /// <summary>
    /// 字符属性。GetCharacterProperties 是它的别名。
    /// </summary>
    public static CharacterProperties GetProperties() => properties;

    public static CharacterProperties GetCharacterProperties() => GetProperties();

    /// <summary>
    /// 一个字按 mode 选出的异体（含它自己）；没有时为 null。GetRelatedCodes 与 GetAssists 是它的别名。
    /// </summary>
    public static ICollection<int> GetVariants(int code, ByteMode mode) => properties.GetVariants(code, mode);

    public static ICollection<int> GetRelatedCodes(int code, ByteMode mode) => GetVariants(code, mode);

    public static ICollection<int> GetAssists(int code, ByteMode mode) => GetVariants(code, mode);

    public static ICollection<int> GetSimilar(int code, ByteMode mode) => properties.GetSimilar(code, mode);

    public static bool IsExcluded(int code, ByteMode mode) => properties.IsExcluded(code, mode);

    public static bool CodesMatch(int code, int pattern) => properties.Matches(code, pattern);

    /// <summary>
    /// 总笔画数；不知道时为 0。GetCodeValue 是它的别名。
    /// </summary>
    public static byte GetStrokeCount(int code) => properties.GetStrokeCount(code);

    public static int GetCodeValue(int code) => GetStrokeCount(code);

    /// <summary>
    /// 判断文字是繁体还是简体：只属繁体的字多时为 Traditional，只属简体的字多时为 Simplified，否则为 Both。
    /// </summary>
    public static ByteMode DetectMode(string text)
    {
        int traditional = 0;
        int simplified = 0;
        foreach (int code in CharCodes.ToCodePoints(text))
        {
            if (properties.IsExcluded(code, ByteMode.Simplified)) traditional++;
            if (properties.IsExcluded(code, ByteMode.Traditional)) simplified++;
        }
        return traditional > simplified ? ByteMode.Traditional : simplified > traditional ? ByteMode.Simplified : ByteMode.Both;
    }

    #endregion Properties

    #region Combinations

    /// <summary>
    /// 把每个字换成它属于 source 的异体，能组成的字串数。CountMatches 是它的别名。
    /// </summary>
    public static int CountCombinations(IWordSource source, int[] codes)
    {
        int count = 1;
        foreach (int code in codes)
            count *= GetCandidates(source, code).Count;
        return count;
    }

    public static int CountMatches(IWordSource source, int[] codes) => CountCombinations(source, codes);

    /// <summary>
    /// 把每个字换成它属于 source 的异体，能组成的全部字串。FindTexts 是它的别名。
    /// </summary>
    public static string[] GetCombinations(IWordSource source, int[] codes)
    {
        List<string> texts = new List<string> { string.Empty };
        foreach (int code in codes)
        {
            List<string> next = new List<string>();
            foreach (string text in texts)
                foreach (int candidate in GetCandidates(source, code))
                    next.Add(text + CharCodes.ToText(candidate));
            texts = next;
        }
        return texts.ToArray();
    }

    public static string[] FindTexts(IWordSource source, int[] codes) => GetCombinations(source, codes);

    private static List<int> GetCandidates(IWordSource source, int code)
    {
        List<int> candidates = new List<int> { code };
        ICollection<int> variants = GetVariants(code, ByteMode.All);
        if (variants != null)
            foreach (int variant in variants)
                if (variant != code && source.Covers(variant)) candidates.Add(variant);
        return candidates;
    }

    #endregion Combinations

    #region CodePointData

    /// <summary>
    /// 部首表（每个部首为它的统一汉字）。
    /// </summary>
    internal static Record[] GetRecords() => records ?? (records = LoadRecords());

    /// <summary>
    /// 一个字的部首与读音；数据中没有这个字时为 null。
    /// </summary>
    public static CharacterInfo LoadCodePointData(int code)
    {
        if (codePointData == null)
            codePointData = BuildCodePointData();
        CharacterInfo info;
        return codePointData.TryGetValue(code, out info) ? info : null;
    }

    private static Dictionary<int, CharacterInfo> BuildCodePointData()
    {
        var data = new Dictionary<int, CharacterInfo>();
        Func<int, CharacterInfo> get = code =>
        {
            CharacterInfo info;
            if (!data.TryGetValue(code, out info)) data[code] = info = new CharacterInfo();
            return info;
        };
        RadicalStrokeRows[] tiles = LoadBlocks();
        for (int i = 0; i < tiles.Length; i++)
            for (int row = 0; row < tiles[i].GetRowCount(); row++)
                foreach (int code in tiles[i].GetCodes(row) ?? CharCodes.EmptyCodes)
                    get(code).AddRadical(GetRecords()[i]);
        foreach (KeyValuePair<int, int[]> pair in LoadPairMap(LookupSource.Mandarin.GetSyllableFile()))
            foreach (int code in pair.Value)
                get(code).AddMandarinReading((NameEntry)LookupSource.Mandarin.ReadingAt(pair.Key));
        foreach (KeyValuePair<int, int[]> pair in LoadPairMap(LookupSource.Cantonese.GetSyllableFile()))
            foreach (int code in pair.Value)
                get(code).AddCantoneseReading(LookupSource.Cantonese.ReadingAt(pair.Key));
        return data;
    }

    #endregion CodePointData
}
