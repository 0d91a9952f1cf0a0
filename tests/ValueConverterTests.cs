using System;
using System.Globalization;
using System.Threading;
using System.Xml.Serialization;
using Xunit;

public class ValueConverterTests
{
    public enum Side { [XmlEnum("Left")] Left, [XmlEnum] Right, [XmlEnum("up")] Up }

    [Fact]
    public void ParsesWordsAndNumbers()
    {
        Assert.True(ValueConverter.ParseBool(" yes ", false));
        Assert.False(ValueConverter.ParseBool("off", true));
        Assert.True(ValueConverter.ParseBool("whatever", true));
        Assert.Equal(-1, ValueConverter.ParseIntOrDefault("12x", -1));
        Assert.Equal(new[] { 1, 2, 3 }, ValueConverter.ParseIntArray("1, 2;3"));
        Assert.Null(ValueConverter.ParseIntArray("1 -2"));
        Assert.Equal(2, ValueConverter.RoundToInt(1.5f));
        Assert.Equal(-2, ValueConverter.RoundToInt(-1.7f));
        Assert.Equal(-1, ValueConverter.RoundToInt(-1.2f));
    }

    [Fact]
    public void DatesAreFormattedInvariantlyUnderAnyCulture()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var date = new DateTime(2020, 12, 31, 13, 45, 0);
            Assert.Equal("12/31/2020 13:45:00", ValueConverter.FormatDateTime(date));
            Assert.Equal(date, ValueConverter.ParseDateTime(ValueConverter.FormatDateTime(date), DateTime.MinValue));
            Assert.Equal("12/31/2020 13:45:00 +08:00", ValueConverter.FormatDateTimeOffset(new DateTimeOffset(date, TimeSpan.FromHours(8))));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void EnumsAreParsedByNameAndXmlName()
    {
        Side side = Side.Up;
        Assert.True(ValueConverter.TryParseEnum("Left", ref side));
        Assert.Equal(Side.Left, side);
        Assert.True(ValueConverter.TryParseEnum("up", ref side));
        Assert.Equal(Side.Up, side);
        Assert.True(ValueConverter.TryParseEnum("Right", ref side));
        Assert.Equal(Side.Right, side);
        Assert.False(ValueConverter.TryParseEnum("down", ref side));
        Assert.Equal("up", ValueConverter.GetEnumXmlName(Side.Up));
        Assert.Equal("Right", ValueConverter.GetEnumXmlName(Side.Right));
    }

    [Fact]
    public void FormatsRomanNumerals()
    {
        Assert.Equal("MCMXCIV", ValueConverter.ToRomanNumeral(1994));
        Assert.Equal("XXXIX", ValueConverter.ToRomanNumeral(39));
        Assert.Equal("MV\u0305", ValueConverter.ToRomanNumeral(4000));
        Assert.Equal("", ValueConverter.ToRomanNumeral(0));
    }

    [Fact]
    public void FormatsChineseNumerals()
    {
        Assert.Equal("十", ValueConverter.ToChineseNumeral(10, NumeralOptions.SimplifiedChinese));
        Assert.Equal("十五", ValueConverter.ToChineseNumeral(15, NumeralOptions.SimplifiedChinese));
        Assert.Equal("一百零五", ValueConverter.ToChineseNumeral(105, NumeralOptions.SimplifiedChinese));
        Assert.Equal("一万二千三百四十五", ValueConverter.ToChineseNumeral(12345, NumeralOptions.SimplifiedChinese));
        Assert.Equal("三億零五十萬", ValueConverter.ToChineseNumeral(300500000, 0));
        Assert.Equal("負壹佰零伍", ValueConverter.ToChineseNumeral(-105, NumeralOptions.SimplifiedChinese | NumeralOptions.Financial));
        Assert.Equal("二〇〇八", ValueConverter.ToChineseNumeral(2008, NumeralOptions.SimplifiedChinese | NumeralOptions.Direct));
        Assert.Equal("○", ValueConverter.ToChineseNumeral(0, NumeralOptions.CircleOnZero));
    }
}

public class JyutpingSyllableTests
{
    [Fact]
    public void ParsesAndPrintsJyutping()
    {
        JyutpingSyllable syllable = JyutpingSyllable.Parse("Gwong2");
        Assert.Equal("gw", syllable.Initial);
        Assert.Equal("ong", syllable.Final);
        Assert.Equal(1, syllable.GetToneIndex());
        Assert.Equal("gwong2", syllable.ToString());
        Assert.Equal("阴上", syllable.Description());
    }

    [Fact]
    public void CheckedSyllablesTakeOnlyEnteringTones()
    {
        Assert.Equal("上阴入", JyutpingSyllable.Parse("sik1").FinalText);
        Assert.Equal("阳入", JyutpingSyllable.Parse("sik6").FinalText);
        Assert.Equal(-1, JyutpingSyllable.Parse("sik2").GetSyllable());
        Assert.Equal(-1, JyutpingSyllable.Parse("a").GetSyllable());
        Assert.Equal("sik", JyutpingSyllable.Parse("sik").ToString());
    }

    [Fact]
    public void SyllablesWithoutInitialOrFinalTakeTheEmptyEntry()
    {
        int none = JyutpingSyllable.Initials.Length - 1;
        JyutpingSyllable syllable = JyutpingSyllable.Parse("aa3");
        Assert.Equal(none, syllable.GetInitialIndex());
        Assert.Equal("aa3", syllable.ToString());
        syllable = JyutpingSyllable.Parse("m4");
        Assert.Equal("m", syllable.Initial);
        Assert.Equal(JyutpingSyllable.Syllables.Length - 1, syllable.GetFinalIndex());
        Assert.Equal("m4", syllable.ToString());
    }
}

