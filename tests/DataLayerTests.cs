using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class DataLayerTests
{
    private static int C(string s) => char.ConvertToUtf32(s, 0);

    private sealed class Unified : IWordSource
    {
        public bool Covers(int code) => code >= 0x4E00 && code <= 0x9FFF;
    }

    [Fact]
    public void RadicalTableListsCharactersByResidualStrokes()
    {
        RadicalStrokeRows[] tiles = ResourceLoader.LoadBlocks();
        Assert.Equal(214, tiles.Length);
        CodePointInfo water = CodePointInfo.FromIndex(84);
        Assert.StartsWith("水｜shuǐ｜shui", water.GetText());
        Assert.Equal(4, water.GetSortKey());
        Assert.Contains(C("河"), tiles[water.GetBlockIndex()].GetCodes(5));
        Assert.Null(tiles[water.GetBlockIndex()].GetCodes(200));
        Assert.Equal("水", ResourceLoader.LoadCodePointData(C("河")).PrimaryRadical().ToString());
    }

    [Fact]
    public void SimplifiedTraditionalAndVariants()
    {
        CharacterProperties properties = ResourceLoader.GetProperties();
        Assert.Equal(new[] { C("发") }, properties.GetSimplified(C("髮")));
        Assert.Equal(new[] { C("後") }, properties.GetTraditional(C("后")));
        Assert.Equal(8, properties.GetFlags(C("后")) & 8);
        Assert.True(ResourceLoader.IsExcluded(C("发"), ByteMode.Traditional));
        Assert.False(ResourceLoader.IsExcluded(C("后"), ByteMode.Traditional));
        Assert.True(ResourceLoader.IsExcluded(C("髮"), ByteMode.Simplified));
        ICollection<int> variants = ResourceLoader.GetVariants(C("发"), ByteMode.Both);
        Assert.True(new[] { "发", "發", "髮" }.All(s => variants.Contains(C(s))));
        Assert.Null(ResourceLoader.GetVariants(C("一"), ByteMode.Both));
        Assert.True(ResourceLoader.CodesMatch(C("發"), C("发")));
        Assert.Equal(ByteMode.Traditional, ResourceLoader.DetectMode("這是繁體中文的頭髮"));
        Assert.Equal(ByteMode.Simplified, ResourceLoader.DetectMode("这是简体中文的头发"));
        Assert.Equal(C("豈"), properties.GetCanonical(0xF900));
        Assert.Equal(6, ResourceLoader.CountCombinations(new Unified(), CharCodes.ToCodePoints("头发")));
        Assert.Contains("頭髮", ResourceLoader.GetCombinations(new Unified(), CharCodes.ToCodePoints("头发")));
    }

    [Fact]
    public void ReadingsAndStrokes()
    {
        CharacterInfo info = ResourceLoader.LoadCodePointData(C("中"));
        Assert.Contains("zhong1", info.MandarinReadings().Select(a => a.ToString()));
        Assert.Contains("zhōng", info.MandarinReadings().Select(a => a.Name()));
        Assert.Contains("zung1", info.CantoneseReadings().Select(a => a.ToString()));
        Assert.Equal(4, ResourceLoader.GetStrokeCount(C("中")));
        Assert.Null(ResourceLoader.LoadCodePointData('A'));
        Dictionary<int, int[]> map = ResourceLoader.LoadPairMap(LookupSource.Mandarin.GetSyllableFile());
        int key = map.Keys.First(k => LookupSource.Mandarin.ReadingAt(k).ToString() == "xing2");
        Assert.Contains(C("行"), map[key]);
        AliasEntry typed = LookupSource.Mandarin.ParseReading("zhong");
        Assert.Equal("zh", typed.GetConsonant());
        Assert.Equal("ong", typed.GetVowel());
        Assert.Equal("阴平", LookupSource.Cantonese.GetToneName("ak", 0));
        Assert.Null(LookupSource.Cantonese.GetToneName("ak", 1));
    }

    [Fact]
    public void ComponentsVariantGroupsAndUserIndex()
    {
        Dictionary<int, int[]> components = ResourceLoader.LoadListMap(StringTable.Get(1483902875));
        Assert.Contains(C("河"), components[((CodePointEntry)C("水")).GetKey()]);
        Assert.Contains(C("舒"), components[((CodePointEntry)C("舍")).GetKey()]);
        Assert.Contains(C("吕"), components[new CodePointEntry(1, C("口")).GetKey()]);
        Assert.DoesNotContain(C("叶"), components[new CodePointEntry(1, C("口")).GetKey()]);
        Assert.Contains(ResourceLoader.LoadRanges(), pair => pair.Key == C("水") && pair.Value > 4);
        Dictionary<int, int[]> groups = ResourceLoader.LoadListMap(StringTable.Get(1483899369));
        Assert.Equal(groups[C("发")], groups[C("髮")]);
        Dictionary<int, int> userIndex = ResourceLoader.ReadWordIndex(ResourceLoader.GetUserIndexPath());
        Assert.Equal(userIndex[C("个")], userIndex[C("個")]);
    }

    [Fact]
    public void MissingEntryAndBadPackageFail()
    {
        Assert.Throws<FileNotFoundException>(() => ResourceLoader.LoadListMap("no such entry"));
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "not a package");
        Assert.Throws<InvalidDataException>(() => ArchiveReader.OpenArchive(path));
        File.Delete(path);
    }

    [Fact]
    public void SettingsSurviveARestart()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        BlockContext context = new BlockContext(folder);
        context.Load();
        Assert.True(context.GetSession().IsReady());
        context.GetSettingsStore().GetUserSettings().SetUseUserIndex(true);
        context.GetSession().GetProfile().SetSortMode(2);
        context.GetEditorSettings().Direction(1);
        context.GetFontSettings().SetEnabled(true);
        context.Save();
        BlockContext restarted = new BlockContext(folder);
        restarted.Load();
        Assert.True(restarted.GetUserSettings().GetUseUserIndex());
        Assert.Equal(2, restarted.GetProfile().GetSortMode());
        Assert.Equal(1, restarted.GetEditorSettings().Direction());
        Assert.True(restarted.GetFontSettings().IsEnabled());
        Directory.Delete(folder, true);
    }
}
