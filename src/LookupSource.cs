#region Imports

using System;
using System.Drawing;
using System.IO;

#endregion Imports

/// <summary>
/// 按读音查字的读音表：声母、韵母、声调表，读音表条目与“读音 → 字”的对应表条目。
/// Mandarin 为普通话拼音，Cantonese 为粤语拼音。
/// </summary>
internal sealed class LookupSource
{
    public static readonly LookupSource Mandarin = new LookupSource(1483877519, 1483877530, 1483877495,
        NameEntry.Parse, NameEntry.Initials, NameEntry.Finals, NameEntry.Tones);
    public static readonly LookupSource Cantonese = new LookupSource(1483877508, 1483877541, 1483877482,
        JyutpingSyllable.Parse, JyutpingSyllable.Initials, JyutpingSyllable.Syllables, JyutpingSyllable.ToneSymbols);

    private readonly int syllableTableId;
    private readonly int mapId;
    private readonly int titleId;
    private readonly Func<string, AliasEntry> parse;
    private readonly string[] consonants;
    private readonly string[] vowels;
    private readonly string[] tones;
    private AliasEntry[] syllables;

    private LookupSource(int syllableTableId, int mapId, int titleId, Func<string, AliasEntry> parse,
        string[] consonants, string[] vowels, string[] tones)
    {
        this.syllableTableId = syllableTableId;
        this.mapId = mapId;
        this.titleId = titleId;
        this.parse = parse;
        this.consonants = consonants;
        this.vowels = vowels;
        this.tones = tones;
    }

    public string GetTitle() => StringTable.Get(titleId);

    /// <summary>
    /// 窗体保存的位置与大小：没有设置保存它，总是空矩形（窗体按默认位置打开）。
    /// </summary>
    public Rectangle GetFormSettings() => Rectangle.Empty;

    /// <summary>
    /// “读音序号 → 字”对应表在主数据包中的条目名。
    /// </summary>
    public string GetSyllableFile() => StringTable.Get(mapId);

    public string[] GetConsonants() => consonants;

    public string[] GetVowels() => vowels;

    public string[] GetTones() => tones;

    /// <summary>
    /// 是否为声调数字。
    /// </summary>
    public bool IsTone(char c) => c >= '1' && c < '1' + tones.Length;

    /// <summary>
    /// 解析一个读音。
    /// </summary>
    public AliasEntry ParseReading(string text) => parse(text);

    /// <summary>
    /// 读音表中第 index 个读音。
    /// </summary>
    public AliasEntry ReadingAt(int index)
    {
        if (syllables == null)
        {
            using (Stream stream = ResourceLoader.GetArchive().GetEntry(StringTable.Get(syllableTableId)).OpenStream())
            using (DataReader reader = new DataReader(stream))
            {
                syllables = new AliasEntry[reader.ReadCount()];
                for (int i = 0; i < syllables.Length; i++)
                    syllables[i] = parse(reader.ReadString());
            }
        }
        return syllables[index];
    }

    /// <summary>
    /// 韵母 vowel 的第 tone 个声调的名字；这个韵母不能带这个声调时为 null。
    /// </summary>
    public string GetToneName(string vowel, int tone) =>
        parse(vowel + (tone + 1)).GetSyllable() == -1 ? null : tones[tone];
}
