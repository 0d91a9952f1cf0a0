using System.Collections.Generic;
using System.IO;
using Xunit;

public class TlvHelperTests
{
    [Fact]
    public void ValuesAndObjectsRoundTrip()
    {
        IList<StateItem> items = new List<StateItem>();
        items.AddString(1, "name");
        items.AddInt(2, 5);
        items.AddInt(2, 7);
        items.AddBool(3, true);
        items.AddObject(4, new UnicodeRange("CJK", 0x4E00, 0x5200));

        Assert.Equal(4, items.Count);
        Assert.Equal("name", items.GetValue<string>(1));
        Assert.Equal(7, items.GetValue<int>(2));
        Assert.Equal(7L, items.GetValue<long>(2));
        Assert.True(items.GetValue<bool>(3));
        Assert.Equal(-1, items.GetValueOrDefault(9, -1));
        var range = new UnicodeRange(items.GetValue<IList<StateItem>>(4));
        Assert.Equal("CJK", range.Name);
        Assert.True(range.Covers(0x9FFF));
        Assert.False(range.Covers(0xA000));

        items.RemoveAll(2);
        Assert.Equal(0, items.GetValue<int>(2));
    }
}

public class StreamCipherTests
{
    private static readonly byte[] Plain = System.Text.Encoding.UTF8.GetBytes("汉字工具箱 HanBox");

    [Fact]
    public void EncryptsAndDecrypts()
    {
        byte[] secret = StreamCipher.Create("pass").Encrypt(Plain, Plain.Length);
        Assert.NotEqual(Plain, secret);
        Assert.Equal(Plain, StreamCipher.Create("pass").Decrypt(secret, secret.Length));
        Assert.NotEqual(Plain, StreamCipher.Create("pasS").Decrypt(secret, secret.Length));
    }

    private static ZipEntry EncryptedEntry(string password, uint crc)
    {
        byte[] header = new byte[12];
        header[11] = (byte)(crc >> 24);
        StreamCipher cipher = StreamCipher.Create(password);
        var stream = new MemoryStream();
        stream.Write(cipher.Encrypt(header, 12), 0, 12);
        stream.Write(cipher.Encrypt(Plain, Plain.Length), 0, Plain.Length);
        stream.Position = 0;
        return new ZipEntry { DataStream = stream, Crc = crc };
    }

    [Fact]
    public void EntryOpensOnlyWithItsPassword()
    {
        ZipEntry frame = EncryptedEntry("pass", 0xA1B2C3D4);
        StreamCipher cipher = StreamCipher.CreateFromStream("pass", frame);
        var data = new byte[Plain.Length];
        ZipEntry.ReadFully(frame.DataStream, data);
        Assert.Equal(Plain, cipher.Decrypt(data, data.Length));

        Assert.Throws<CipherException>(() => StreamCipher.CreateFromStream("wrong", EncryptedEntry("pass", 0xA1B2C3D4)));
        Assert.Throws<CipherException>(() => StreamCipher.CreateFromStream(null, EncryptedEntry("pass", 0xA1B2C3D4)));
    }
}

public class CodeSequenceTests
{
    [Fact]
    public void ExpressionGivesCodesAndCombinations()
    {
        var sequence = new CodeSequence("汉\U00020000", false, null);
        Assert.Equal(new[] { 0x6C49, 0x20000 }, sequence.GetCodes());
        sequence.GetCodes()[0] = 0;
        Assert.Equal(0x6C49, sequence.GetCodes()[0]);
        Assert.Equal(2, new CodeSequence("汉", false, null).CountCombinations());
        Assert.Equal(4, new CodeSequence("汉漢", false, null).CountCombinations());
        Assert.Empty(new CodeSequence("", false, null).GetCodes());
        Assert.Empty(new CodeSequence("a\0", false, null).GetCodes());
    }

    [Fact]
    public void RandomNumbersStayInRange()
    {
        var random = new XorShiftRandom(42);
        for (int n = 0; n < 100; n++)
        {
            int value = random.NextRange(-5, 5);
            Assert.InRange(value, -5, 4);
            Assert.InRange(random.NextScaled(10), 0, 9);
            Assert.InRange(random.NextDouble(), 0.0, 1.0);
        }
        Assert.Equal(new XorShiftRandom(7).NextRaw(), new XorShiftRandom(7).NextRaw());
        Assert.Throws<System.ArgumentOutOfRangeException>(() => random.NextScaled(-1));
        Assert.Throws<System.ArgumentOutOfRangeException>(() => random.NextRange(2, 1));
    }
}

public class TextExtractorTests
{
    [Fact]
    public void TakesTextBetweenDelimiters()
    {
        var extractor = new TextExtractor();
        Assert.Equal("汉字", extractor.ExtractBetween("key=[汉字];", "[", "]"));
        Assert.Equal("", extractor.ExtractBetween("key=[];", "[", "]"));
        Assert.Equal("", extractor.ExtractBetween("key=[", "[", "]"));
        Assert.Equal("key=", extractor.ExtractBetween("key=[x]", null, "["));
        Assert.Equal("key=[x", extractor.ExtractBetween("key=[x", "", "]"));
    }
}

public class TextUtilTests
{
    [Fact]
    public void CodePointsOutsideUnicodeGiveNull()
    {
        Assert.Equal("\U00020000", TextUtil.ParseUnicodeCodePoint("U+20000"));
        Assert.Equal("A", TextUtil.ParseHtmlCharRef("&#x41;"));
        Assert.Null(TextUtil.ParseUnicodeCodePoint("U+110000"));
        Assert.Null(TextUtil.ParseUnicodeCodePoint("U+D800"));
        Assert.Null(TextUtil.ParseHtmlCharRef("&#x110000;"));
        Assert.Null(TextUtil.ParseHtmlCharRef("&#55296;"));
    }

    [Fact]
    public void UnescapeUndoesEscape()
    {
        foreach (string text in new[] { "a\\", "C:\\dir\\", "a\\\\", "a\\\\\\", "\\", "x\\\r\ny\tz" })
        {
            Assert.Equal(text, TextUtil.UnescapeString(TextUtil.Escape(text)));
        }
    }
}
