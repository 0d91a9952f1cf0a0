using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Group = CharacterMap.SymbolGroup;

public class SymbolEditorTests
{
    private static string TempFile(string text)
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".tpt");
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void TableIsReadBackAsWrittenAndMergedByCharacter()
    {
        string path = TempFile("发\n\t發\n\t\t发展\t注\\t释\t1\t0\t\n\t髮\n\t\t头发\n");
        List<Group> table = Group.Deserialize(path);
        Assert.Equal("注\t释", table[0].TagItems[0].Codes[0].WordsComments);
        Assert.True(table[0].TagItems[0].Codes[0].SerialNumber);

        Group.Serialize(path, table);
        Assert.Equal(File.ReadAllText(path), TempText(Group.Deserialize(path)));

        string other = TempFile("发\n\t髮\n\t\t头发\n\t\t理发\n干\n\t幹\n\t\t干部\n");
        Group.Deserialize(other, table);
        Assert.Equal(new[] { '发', '干' }, table.Select(g => (char)g.Tag));
        Assert.Equal(new[] { "头发", "理发" }, table[0].TagItems[1].Codes.Select(c => c.UsingTag));
        Assert.Throws<DataFormatException>(() => Group.Deserialize(TempFile("\t\t无分组\n")));
    }

    private static string TempText(List<Group> table)
    {
        string path = TempFile("");
        Group.Serialize(path, table);
        return File.ReadAllText(path);
    }
}
