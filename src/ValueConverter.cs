/*
 * Static helpers turn strings into booleans, dates, time spans, enums, numbers and numeric arrays,
 * and turn values back into text, including Roman, Chinese-character and column-letter numerals.
 * Most parsing and formatting uses the invariant culture, and many fixed strings come from
 * StringTable.Get by numeric key. ValueConverter keeps two shared statics: the separator set used
 * by the array parsers and a per-type enum name cache that fills on first use. The same file also
 * holds a pass-through text escaper, a syllable parser built on static lookup tables, and a
 * DataReader backed by a MemoryStream that can hand back its bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Stateless apart from the shared enum cache, so every helper can be called in any order.
/// </summary>
[Marked]
internal static class ValueConverter
{
    /// <summary>
    /// Token delimiters for ParseFloatArrayChecked, ParseIntArray and ParseIntArrayChecked; because
    /// comma is one of them and invariant numbers use '.', the text "1,5" yields two values, 1 and
    /// 5, not one and a half.
    /// </summary>
    private static readonly char[] Separators = new char[] { ' ', '\t', ',', ';' };
    /// <summary>
    /// Keyed by enum type; each inner map holds both member names and any differing XmlEnum names,
    /// each mapped to the member's int value.
    /// </summary>
    private readonly static Dictionary<Type, Dictionary<string, int>> EnumValueCache = new Dictionary<Type, Dictionary<string, int>>();

    /// <summary>
    /// 非空替代操作符
    /// </summary>
    [Marked]
    public static T Coalesce<T>(T value, T fallback)
    {
        // Equals against default(T) means 0, false or null all count as missing, so Coalesce(0, 5)
        // returns 5.
        if (Equals(value, default(T)))
        {
            return fallback;
        }

        return value;
    }

    /// <summary>
    /// 布尔类型解析
    /// </summary>
    [Marked]
    public static bool ParseBool(string text, bool defaultValue)
    {
        // Null or empty input keeps the caller's default.
        if (string.IsNullOrEmpty(text))
        {
            return defaultValue;
        }

        // Trimmed and upper-cased with invariant rules, so the comparisons below ignore case and
        // surrounding spaces.
        text = text.Trim().ToUpperInvariant();
        // Only a fixed token list can flip the default: with a true default only the listed tokens
        // give false, with a false default only the listed tokens give true, and any other text
        // keeps the default.
        if (defaultValue)
        {
            if (text == StringTable.Get(1483869032) || text == StringTable.Get(1483869041) || text == StringTable.Get(1483868999) || text == StringTable.Get(1483917185) || text == StringTable.Get(1483893998)) { return false; } return true;
        }
        else
        {
            if (text == StringTable.Get(1483869003) || text == StringTable.Get(1483869009) || text == StringTable.Get(1483868966) || text == StringTable.Get(1483919886) || text == StringTable.Get(1483868973) || text == StringTable.Get(1483894007)) { return true; } return false;
        }
    }

    /// <summary>
    /// 时间解析
    /// </summary>
    [Marked]
    public static DateTime ParseDateTime(string text, DateTime defaultValue)
    {
        // Invariant culture; null or unparseable text returns the default.
        if (text == null) return defaultValue; DateTime result; return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : defaultValue;
    }

    /// <summary>
    /// 时间间隔解析
    /// </summary>
    [Marked]
    public static TimeSpan ParseTimeSpan(string text, TimeSpan defaultValue)
    {
        // This TryParse overload takes no format provider, so it reads text with the current
        // thread culture, unlike ParseDateTime.
        if (text == null) return defaultValue; TimeSpan result; return TimeSpan.TryParse(text, out result) ? result : defaultValue;
    }

    /// <summary>
    /// 枚举解析
    /// </summary>
    public static bool TryParseEnum<T>(string text, ref T result) where T : struct
    {
        // On empty text or an unknown name the ref result is left untouched and false is returned.
        if (!string.IsNullOrEmpty(text))
        {
            Type type = typeof(T);
            // The first call for a type reflects over its public static fields once; later calls
            // only read the cache.
            if (!EnumValueCache.ContainsKey(type))
            {
                string[] names = Enum.GetNames(type);
                var values = new Dictionary<string, int>();
                FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
                for (int index = 0; index < fields.Length; index++)
                {
                    FieldInfo field = fields[index];
                    // Unboxing straight to int requires the enum's underlying type to be int.
                    int value = (int)field.GetValue(null);
                    System.Xml.Serialization.XmlEnumAttribute xmlEnum = (System.Xml.Serialization.XmlEnumAttribute)Attribute.GetCustomAttribute(field, typeof(System.Xml.Serialization.XmlEnumAttribute), false);
                    // The XmlEnum name is added only when it differs from the field name;
                    // Dictionary.Add throws if any name ends up in the map twice.
                    if (xmlEnum != null && xmlEnum.Name != null && xmlEnum.Name != field.Name)
                    {
                        values.Add(xmlEnum.Name, value);
                    }
                    values.Add(field.Name, value);
                }
                EnumValueCache.Add(type, values);
            }
            Dictionary<string, int> cached = EnumValueCache[type];
            // Lookup uses the dictionary's default ordinal comparer, so matching is
            // case-sensitive.
            if (cached.ContainsKey(text))
            {
                result = (T)Enum.ToObject(type, cached[text]);
                return true;
            }
        }

        return false;
    }

    public static string GetEnumXmlName<T>(T value)
    {
        // Looks up the field that has the value's name and reads its XmlEnum attribute.
        object[] attributes = typeof(T).GetField(value.ToString()).GetCustomAttributes(typeof(System.Xml.Serialization.XmlEnumAttribute), false);
        if (attributes.Length > 0)
        {
            // Falls back to the member name when the attribute is present but has no Name set.
            return ((System.Xml.Serialization.XmlEnumAttribute)attributes[0]).Name ?? value.ToString();
        }
        return value.ToString();
    }

    /// <summary>
    /// 整型解析
    /// </summary>
    [Marked]
    public static bool TryParseInt(string text, out int result)
    {
        // NumberStyles.Integer permits surrounding whitespace and a leading sign but no decimal
        // point or group separators.
        return int.TryParse(text, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out result);
    }

    /// <summary>
    /// 浮点型解析
    /// </summary>
    [Marked]
    public static bool TryParseFloat(string text, out float result)
    {
        // NumberStyles.Float permits whitespace, a sign, a decimal point and an exponent, but no
        // thousands separators.
        return float.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);
    }

    /// <summary>
    /// 高精度浮点型解析
    /// </summary>
    [Marked]
    public static bool TryParseDouble(string text, out double result)
    {
        return double.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);
    }

    /// <summary>
    /// 超高精度浮点型解析
    /// </summary>
    [Marked]
    public static bool TryParseDecimal(string text, out decimal result)
    {
        return decimal.TryParse(text, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out result);
    }

    /// <summary>
    /// 四舍五入
    /// </summary>
    [Marked]
    public static int RoundToInt(float value)
    {
        // Adds 0.5 and then floors, so halves round up: 2.5 gives 3 and -2.5 gives -2.
        return (int)Math.Floor(value + 0.5f);
    }

    [Marked]
    public static int ParseInt(string text)
    {
        int result;
        // The result is ignored, so unparseable text yields 0 because TryParse sets the out value
        // to 0.
        TryParseInt(text, out result);
        return result;
    }

    /// <summary>
    /// Unlike ParseInt, a failed parse returns the supplied default instead of 0.
    /// </summary>
    [Marked]
    public static int ParseIntOrDefault(string text, int defaultValue)
    {
        int result;
        if (TryParseInt(text, out result))
        {
            return result;
        }
        return defaultValue;
    }

    [Marked]
    public static float ParseFloat(string text)
    {
        float result;
        TryParseFloat(text, out result);
        return result;
    }

    [Marked]
    public static float ParseFloatOrDefault(string text, float defaultValue)
    {
        float result;
        if (TryParseFloat(text, out result))
        {
            return result;
        }
        return defaultValue;
    }

    [Marked]
    public static double ParseDouble(string text)
    {
        double result;
        TryParseDouble(text, out result);
        return result;
    }

    [Marked]
    public static double ParseDoubleOrDefault(string text, double defaultValue)
    {
        double result;
        if (TryParseDouble(text, out result))
        {
            return result;
        }
        return defaultValue;
    }

    [Marked]
    public static string FormatDateTime(DateTime value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    [Marked]
    public static string FormatDateTimeCompact(DateTime value)
    {
        // The year has no prefix; each later component gets one table string when it is a single
        // digit and another when it has two.
        return FormatInt(value.Year) + (value.Month < 10 ? StringTable.Get(1483868978) : StringTable.Get(1483916678)) + FormatInt(value.Month) +
            (value.Day < 10 ? StringTable.Get(1483868978) : StringTable.Get(1483916678)) + FormatInt(value.Day) +
            (value.Hour < 10 ? StringTable.Get(1483868987) : StringTable.Get(1483920342)) + FormatInt(value.Hour) +
            (value.Minute < 10 ? StringTable.Get(1483868928) : StringTable.Get(1483925913)) + FormatInt(value.Minute) +
            (value.Second < 10 ? StringTable.Get(1483868928) : StringTable.Get(1483925913)) + FormatInt(value.Second);
    }

    [Marked]
    public static string FormatDate(DateTime value)
    {
        return FormatInt(value.Year) + (value.Month < 10 ? StringTable.Get(1483868978) : StringTable.Get(1483916678)) + FormatInt(value.Month) +
            (value.Day < 10 ? StringTable.Get(1483868978) : StringTable.Get(1483916678)) + FormatInt(value.Day);
    }

    [Marked]
    public static string FormatTime(DateTime value)
    {
        // The hour uses one table string when it is a single digit and nothing otherwise; minutes
        // and seconds follow the same rule as FormatDateTimeCompact.
        return (value.Hour < 10 ? StringTable.Get(1483917185) : string.Empty) + FormatInt(value.Hour) +
            (value.Minute < 10 ? StringTable.Get(1483868928) : StringTable.Get(1483925913)) + FormatInt(value.Minute) +
            (value.Second < 10 ? StringTable.Get(1483868928) : StringTable.Get(1483925913)) + FormatInt(value.Second);
    }

    [Marked]
    public static string FormatMinuteSecondMillis(DateTime value)
    {
        // Milliseconds pick among three prefixes: below 10, below 100, and 100 or more.
        return (value.Minute < 10 ? StringTable.Get(1483917185) : string.Empty) + FormatInt(value.Minute) +
            (value.Second < 10 ? StringTable.Get(1483868928) : StringTable.Get(1483925913)) + FormatInt(value.Second) +
            (value.Millisecond < 10 ? StringTable.Get(1483868937) : value.Millisecond < 100 ? StringTable.Get(1483868928) : StringTable.Get(1483925913)) + FormatInt(value.Millisecond);
    }

    [Marked]
    public static string FormatDateTimeOffset(DateTimeOffset value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    [Marked]
    public static string FormatInt(int value)
    {
        return value.ToString(NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatFloat(float value)
    {
        // Exact zero and magnitudes below 0.0001 each map to their own fixed table string; for
        // example 0.00005f takes the second one.
        return value == 0f ? StringTable.Get(1483917185) : Math.Abs(value) < .0001 ? StringTable.Get(1483868959) : value.ToString(NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatFloatWithMinimum(float value, float minimum)
    {
        // Nonzero magnitudes below the minimum print the minimum itself, so the sign is dropped:
        // -0.001 with a minimum of 0.01 prints "0.01".
        return value == 0f ? StringTable.Get(1483917185) : (Math.Abs(value) < minimum ? minimum : value).ToString(NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatDouble(double value)
    {
        // Same scheme as FormatFloat, but the small-value cutoff is 0.00001.
        return value == 0 ? StringTable.Get(1483917185) : Math.Abs(value) < .00001 ? StringTable.Get(1483869408) : value.ToString(NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatLong(long value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    [Marked]
    public static string FormatDoubleWithMinimum(double value, double minimum)
    {
        return value == 0 ? StringTable.Get(1483917185) : (Math.Abs(value) < minimum ? minimum : value).ToString(NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatDecimal(decimal value)
    {
        return value.ToString(NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatFloatWithPattern(float value, string format)
    {
        return value.ToString(format, NumberFormatInfo.InvariantInfo);
    }

    [Marked]
    public static string FormatByte(byte value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    [Marked]
    public static string JoinBytes(byte[] bytes)
    {
        // Null input gives null; otherwise each byte is written as an invariant decimal number and
        // the results are joined with a table separator.
        return bytes == null ? null : string.Join(StringTable.Get(1483920342), CollectionHelper.ConvertAll<byte, string>(bytes, new Converter<byte, string>(FormatByte)));
    }

    [Marked]
    public static char[] BytesToHex(byte[] bytes)
    {
        // Callers must pass a non-null array because Length is read immediately.
        int length = bytes.Length;
        if (length == 0)
        {
            return new char[0];
        }
        // Each byte becomes two characters, so the output length is twice the input length.
        var chars = new char[length << 1];
        int position = 0;
        foreach (byte current in bytes)
        {
            byte nibble = (byte)(current >> 4);
            // Nibbles 0–9 map to '0'–'9' and 10–15 map to 'A'–'F'; for example 0xAF becomes 'A'
            // (65) then 'F' (70).
            chars[position++] = (char)(nibble > 9 ? nibble + 65 - 10 : nibble + 48);
            nibble = (byte)(current & 15);
            chars[position++] = (char)(nibble > 9 ? nibble + 65 - 10 : nibble + 48);
        }
        
        return chars;
    }

    public static float[] ParseFloatArray(string text)
    {
        return ParseFloatArrayChecked(text, false);
    }

    /// <summary>
    /// All-or-nothing: any bad token makes the whole result null instead of returning a partial
    /// array.
    /// </summary>
    public static float[] ParseFloatArrayChecked(string text, bool allowNegative)
    {
        // Null and empty text are told apart, giving null and an empty array respectively.
        if (text == null)
        {
            return null;
        }
        if (text.Length == 0)
        {
            return new float[0];
        }
        // Empty entries are dropped, so "1,,2" gives two values and whitespace-only text gives an
        // empty array.
        string[] parts = text.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
        var values = new float[parts.Length];
        bool valid = true;
        for (int index = 0; index < values.Length; index++)
        {
            // Values are parsed straight into the result array, and negatives are rejected unless
            // allowNegative is set; ParseFloatArray always passes false.
            if (!TryParseFloat(parts[index], out values[index]) || !allowNegative && values[index] < 0)
            {
                valid = false;
                break;
            }
        }
        if (!valid)
        {
            return null;
        }
        return values;
    }

    public static int[] ParseIntArray(string text)
    {
        return SplitToInts(text, Separators, false);
    }

    public static int[] ParseIntArrayChecked(string text, bool allowNegative)
    {
        return SplitToInts(text, Separators, allowNegative);
    }

    /// <summary>
    /// Same all-or-nothing rules as ParseFloatArrayChecked, but there is no null or empty check, so
    /// text must be non-null.
    /// </summary>
    public static int[] SplitToInts(string text, char[] separators, bool allowNegative)
    {
        string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        int[] values = new int[parts.Length];
        bool valid = true;
        for (int index = 0; index < values.Length; index++)
        {
            if (!TryParseInt(parts[index], out values[index]) || !allowNegative && values[index] < 0)
            {
                valid = false;
                break;
            }
        }
        if (!valid)
        {
            return null;
        }
        return values;
    }

    [Marked]
    public static string ToRomanNumeral(int number)
    {
        // Numbers outside 1 to 49999 return a fixed table string instead of numerals.
        if (number > 49999 || number < 1)
        {
            return StringTable.Get(1483869426);
        }
        var builder = new StringBuilder();
        int[] values = new int[] { 1, 4, 5, 9, 10, 40, 50, 90, 100, 400, 500, 900, 1000, 4000, 5000, 9000, 10000, 40000 };
        string[] symbols =
        {
            StringTable.Get(1483886680), StringTable.Get(1483869434), StringTable.Get(1483886632), StringTable.Get(1483869379), StringTable.Get(1483896688),
			StringTable.Get(1483869384), StringTable.Get(1483886760), StringTable.Get(1483869393), StringTable.Get(1483886688), StringTable.Get(1483869350),
			StringTable.Get(1483886808), StringTable.Get(1483869359), StringTable.Get(1483890516), StringTable.Get(1483869364), StringTable.Get(1483869373),
			StringTable.Get(1483869317), StringTable.Get(1483921644), StringTable.Get(1483869322)
        };
        // Starts below the largest values that cannot apply, at index 5 (value 40) for numbers
        // under 40 or index 9 (value 400) for numbers under 400, then walks the value table
        // downward.
        for (int index = number < 40 ? 5 : number < 400 ? 9 : values.Length - 1; index >= 0; index--)
        {
            // Greedy subtraction: 1994 appends symbols for 1000, 900, 90 and 4, then reaches 0 and
            // stops.
            while (number >= values[index])
            {
                number -= values[index];
                builder.Append(symbols[index]);
            }
            if (number <= 0)
            {
                break;
            }
        }

        return builder.ToString();
    }

    [Marked]
    public static string ToChineseNumeral(int number, NumeralOptions options)
    {
        // Option flags pick the digit and unit strings; digits are read at positions 0–10 and
        // units at 0–4.
        bool simplified = (options & NumeralOptions.SimplifiedChinese) == NumeralOptions.SimplifiedChinese;
        bool financial = (options & NumeralOptions.Financial) == NumeralOptions.Financial;
        string digits = simplified ? financial ? StringTable.Get(1483869257) : StringTable.Get(1483869300) : StringTable.Get(1483869331);
        // This zero character is used only for the number zero and for gaps between parts; Direct
        // mode writes zeros through digits instead.
        char zero = (options & NumeralOptions.CircleOnZero) == NumeralOptions.CircleOnZero ? '○' : '零';
        string units = simplified ? financial ? StringTable.Get(1483869192) : StringTable.Get(1483869243) : StringTable.Get(1483869226);
        var chars = new List<char>();
        // Zero is returned before any option is applied.
        if (number == 0)
        {
            return zero.ToString();
        }
        if (number < 0)
        {
            chars.Add(financial ? '負' : '负');
            number = -number;
        }
        // Direct mode maps each decimal digit to its character with no units; for example 105
        // becomes digits[1], digits[0], digits[5].
        if ((options & NumeralOptions.Direct) == NumeralOptions.Direct)
        {
            string text = FormatInt(number);
            foreach (char digit in text)
            {
                chars.Add(digits[digit - '0']);
            }

            return new string(chars.ToArray());
        }

        // Records the last unit level written (9, 5, 4 or 3) so that later parts know when a gap
        // needs the zero marker.
        int lastLevel = 0;
        if (number >= 100)
        {
            if (number > 99999999)
            {
                // Recurses on the group above 10^8, then appends units[4]; the recursion sees a
                // positive value with lastLevel 0.
                chars.AddRange(ToChineseNumeral(number / 100000000, options));
                chars.Add(units[4]);
                number %= 100000000;
                lastLevel = 9;
            }
            if (number > 9999)
            {
                // After a 10^8 part, a 10^4 group below 1000 (for example 100010000) gets a zero
                // marker before it.
                if (number < 10000000 && lastLevel != 0)
                {
                    chars.Add(zero);
                }
                chars.AddRange(ToChineseNumeral(number / 10000, options));
                chars.Add(units[3]);
                number %= 10000;
                lastLevel = 5;
            }
            if (number > 999)
            {
                // Thousands need a zero marker only when a 10^8 part was written but the 10^4
                // group was empty.
                if (lastLevel > 5)
                {
                    chars.Add(zero);
                }
                chars.Add(digits[number / 1000]);
                chars.Add(units[2]);
                number %= 1000;
                lastLevel = 4;
            }
            if (number > 99)
            {
                int hundreds = number / 100;
                // Hundreds need a zero marker when the level above was 10^4 or higher, that is,
                // when the thousands digit was zero.
                if (lastLevel > 4)
                {
                    chars.Add(zero);
                }
                chars.Add(digits[hundreds]);
                chars.Add(units[1]);
                number %= 100;
                lastLevel = 3;
            }
            // The tens part needs a zero marker when the hundreds were skipped after a higher
            // part, or when only ones remain; 10050 ends as digits[1], units[3], zero, digits[5],
            // units[0].
            if (number > 0 && (lastLevel > 0 && number < 10 || lastLevel > 3))
            {
                chars.Add(zero);
            }
        }
        // After any higher part, 10–19 keep an explicit digits[1] before the tens unit, so 110
        // ends with digits[1], units[0].
        if (number > 19 || lastLevel > 0 && number > 9)
        {
            chars.Add(digits[number / 10]);
            chars.Add(units[0]);
            int ones = number % 10;
            if (ones > 0)
            {
                chars.Add(digits[ones]);
            }
        }
        else
        {
            // On its own, 11–19 drop the leading one: 15 becomes units[0] followed by digits[5].
            if (number > 10)
            {
                chars.Add(units[0]);
                chars.Add(digits[number - 10]);
            }
            else if (number > 0)
            {
                // 1–10 use a single digit character, so 10 reads position 10 of the digit string.
                chars.Add(digits[number]);
            }
        }

        return new string(chars.ToArray());
    }

    /// <summary>
    /// Converts a 1-based index to bijective base-26 letters; zero or negative gives an empty
    /// string.
    /// </summary>
    public static string ToColumnLetters(int index, bool upperCase)
    {
        if (index <= 0)
        {
            return string.Empty;
        }
        var letters = new Stack<char>();
        int baseChar = (upperCase ? 65 : 97) - 1;
        while (index > 0)
        {
            // A remainder of 0 stands for the 26th letter, and the step below then borrows one: 26
            // gives "Z" and 52 gives "AZ".
            int remainder = index % 26;
            letters.Push((char)(baseChar + (remainder == 0 ? 26 : remainder)));
            // Subtracting 1 before dividing is what makes the numbering bijective: 28 pushes 'B',
            // becomes 1, then pushes 'A'.
            index = (index - 1) / 26;
        }

        // Stack enumeration returns the last pushed letter first, so letters come out most
        // significant first.
        return new string(letters.ToArray());
    }
}

/// <summary>
/// A TextEscaper that always reports it can escape and returns text unchanged.
/// </summary>
internal sealed class RawHtmlEscaper : TextEscaper
{
    public RawHtmlEscaper() { }

    /// <summary>
    /// The name argument is ignored.
    /// </summary>
    public override string Escape(string name, string text)
    {
        return text;
    }

    public override string GetFormatName
    {
        get
        {
            return StringTable.Get(1483896764);
        }
    }

    public override bool CanEscape
    {
        get
        {
            return true;
        }
    }
}

internal sealed class JyutpingSyllable : AliasEntry
{
    /// <summary>
    /// Six tone entries, indexed by tone digit minus one; ToString writes index + 1 back out.
    /// </summary>
    public static string[] ToneSymbols = new string[] { StringTable.Get(1483869619), StringTable.Get(1483869574), StringTable.Get(1483869581), StringTable.Get(1483869584), StringTable.Get(1483869543), StringTable.Get(1483869546) };
    /// <summary>
    /// Parallel to ToneSymbols; a null entry means that tone is rejected when a stop letter comes
    /// right before the tone digit.
    /// </summary>
    public static string[] SpecialFinals = new string[] { StringTable.Get(1483869553), null, StringTable.Get(1483869508), null, null, StringTable.Get(1483869515) };
    public static string[] Prefixes = new string[] { StringTable.Get(1483869534), StringTable.Get(1483869479), StringTable.Get(1483869484) };
    /// <summary>
    /// The two-character Prefixes must also appear here, or Parse falls back to no initial.
    /// </summary>
    public static string[] Initials = new string[] { StringTable.Get(1483869493), StringTable.Get(1483926439), StringTable.Get(1483890524), StringTable.Get(1483869501), StringTable.Get(1483885324), StringTable.Get(1483869445), StringTable.Get(1483869453), StringTable.Get(1483869461), StringTable.Get(1483869469), StringTable.Get(1483869925), StringTable.Get(1483869933), StringTable.Get(1483869941), StringTable.Get(1483869949),
		StringTable.Get(1483869893), StringTable.Get(1483869901), StringTable.Get(1483869909), StringTable.Get(1483869534), StringTable.Get(1483869479), StringTable.Get(1483869484), StringTable.Get(1483916678) };
    public static char[] StopLetters = new char[] { 'p', 't', 'k' };
    public static string[] Syllables = new string[] { StringTable.Get(1483869917), StringTable.Get(1483869858), StringTable.Get(1483869864), StringTable.Get(1483869886), StringTable.Get(1483869828), StringTable.Get(1483869834), StringTable.Get(1483869841), StringTable.Get(1483869799), StringTable.Get(1483869805), StringTable.Get(1483869811), StringTable.Get(1483869816), StringTable.Get(1483869761), StringTable.Get(1483869782), StringTable.Get(1483869791), StringTable.Get(1483869733), StringTable.Get(1483869738), StringTable.Get(1483869747), StringTable.Get(1483869752), StringTable.Get(1483869696), StringTable.Get(1483869705),
		StringTable.Get(1483869726), StringTable.Get(1483870183), StringTable.Get(1483870188), StringTable.Get(1483870194), StringTable.Get(1483870200), StringTable.Get(1483870158), StringTable.Get(1483870164), StringTable.Get(1483870173), StringTable.Get(1483870114), StringTable.Get(1483888113), StringTable.Get(1483870123), StringTable.Get(1483870128), StringTable.Get(1483870137),
		StringTable.Get(1483870094), StringTable.Get(1483870100), StringTable.Get(1483870109), StringTable.Get(1483870050), StringTable.Get(1483870059), StringTable.Get(1483870067), StringTable.Get(1483870072), StringTable.Get(1483870030), StringTable.Get(1483870037), StringTable.Get(1483870042), StringTable.Get(1483869987), StringTable.Get(1483869992), StringTable.Get(1483870001),
		StringTable.Get(1483869959), StringTable.Get(1483869964), StringTable.Get(1483869973), StringTable.Get(1483869981), StringTable.Get(1483866338), StringTable.Get(1483866347), StringTable.Get(1483866352), StringTable.Get(1483866310), StringTable.Get(1483866319), StringTable.Get(1483866324), StringTable.Get(1483866330), StringTable.Get(1483890524), StringTable.Get(1483869484), StringTable.Get(1483916678)
    };
    /// <summary>
    /// Parallel to Syllables: true where the syllable ends in p, t or k.
    /// </summary>
    private static bool[] stopSyllables;
    public JyutpingSyllable() { }
    static JyutpingSyllable()
    {
        // Built once in the static constructor; every Syllables entry must be non-empty for
        // EndsWithStopLetter.
        stopSyllables = Array.ConvertAll(Syllables, EndsWithStopLetter);
    }

    public override string FinalText
    {
        get
        {
            // For a stop-ending final with a real tone (15 means none), the final text is replaced
            // by that tone's SpecialFinals entry.
            if (GetFinalIndex() < stopSyllables.Length && stopSyllables[GetFinalIndex()] && GetToneIndex() != 15)
            {
                return SpecialFinals[GetToneIndex()];
            }

            return base.FinalText;
        }
        protected set
        {
            base.FinalText = value;
        }
    }

    protected override string[] InitialsList
    {
        get
        {
            return Initials;
        }
    }

    protected override string[] SyllableList
    {
        get
        {
            return Syllables;
        }
    }

    protected override string[] ToneList
    {
        get
        {
            return ToneSymbols;
        }
    }

    public static JyutpingSyllable Parse(string text)
    {
        // Input shorter than two characters cannot hold a body plus tone; it is reported and an
        // instance built from code -1 is returned.
        if (text.Length < 2)
        {
            Console.WriteLine(StringTable.Get(1483869209) + text);
            return FromCode<JyutpingSyllable>(-1);
        }
        text = text.ToLowerInvariant();
        var syllable = new JyutpingSyllable();
        bool hasTone = true;
        // Subtracting '1' in a byte maps '1'–'6' to 0–5; other characters fall above 5, for
        // example '0' wraps to 255, so the syllable is treated as toneless.
        byte tone = (byte)(text[text.Length - 1] - '1');
        if (tone > 5)
        {
            syllable.SetTone(15);
            hasTone = false;
        }
        else if (HasStopBeforeTone(text) && SpecialFinals[tone] == null)
        {
            // For example "sik2" gives tone index 1, whose SpecialFinals entry is null, so it is
            // rejected here.
            Console.WriteLine(StringTable.Get(1483869682) + text);
            return FromCode<JyutpingSyllable>(-1);
        }
        else
        {
            syllable.SetTone(tone);
        }
        // Initials are two characters long when the text starts with one of Prefixes, and one
        // character long otherwise.
        int initialLength = 1;
        foreach (string prefix in Prefixes)
        {
            if (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                initialLength = 2;
                break;
            }
        }
        if (Array.IndexOf(Initials, text.Substring(0, initialLength)) != -1)
        {
            syllable.Initial = text.Substring(0, initialLength);
        }
        else
        {
            // An unknown initial means the whole body becomes the final, and Initial is set to the
            // marker string that ToString leaves out.
            initialLength = 0;
            syllable.Initial = StringTable.Get(1483916678);
        }
        // Takes everything between the initial and the tone digit; the trailing character stays in
        // the final only when no tone digit was found.
        string final = text.Substring(initialLength, text.Length - (hasTone ? 1 : 0) - initialLength);
        syllable.Final = final.Length > 0 ? final : StringTable.Get(1483916678);
        // A lookup result of 63 is reported on the console, but the syllable is still returned.
        if (syllable.GetInitialIndex() == 63)
        {
            Console.WriteLine(StringTable.Get(1483869645) + text);
        }
        else if (syllable.GetFinalIndex() == 63)
        {
            Console.WriteLine(StringTable.Get(1483869606) + text);
        }

        return syllable;
    }

    private static bool HasStopBeforeTone(string text)
    {
        // Checks the character just before the last one, that is, the one before the tone digit.
        return CollectionHelper.Contains(StopLetters, text[text.Length - 2]);
    }

    public override AliasEntry CreateWithTone(int code)
    {
        return FromCode<JyutpingSyllable>(code);
    }

    public override string ToString()
    {
        // Rebuilds the text by leaving out marker-valued parts and appending the tone digit only
        // for tones 0–5, so "sik1" round-trips.
        return (Initial != StringTable.Get(1483916678) ? Initial : string.Empty) +
            (Final != StringTable.Get(1483916678) ? Final : string.Empty) +
            (GetToneIndex() < ToneSymbols.Length ? (GetToneIndex() + 1).ToString() : string.Empty);
    }

    public string ToLink()
    {
        // Places the same ToString text twice between three fixed table strings.
        return StringTable.Get(1483912465) + ToString() + StringTable.Get(1483912338) + ToString() + StringTable.Get(1483912347);
    }

    private static bool EndsWithStopLetter(string syllable)
    {
        return CollectionHelper.Contains(StopLetters, syllable[syllable.Length - 1]);
    }
}

/// <summary>
/// A DataReader that always works over its own in-memory stream.
/// </summary>
internal sealed class MemoryBuffer : DataReader
{
    private MemoryStream stream;

    public MemoryBuffer() : base(new MemoryStream())
    {
        // Keeps a typed reference to the stream given to the base constructor, for ToByteArray.
        stream = GetStream() as MemoryStream;
    }

    public byte[] ToByteArray()
    {
        // MemoryStream.ToArray returns a new array with the whole stream content, whatever the
        // current position.
        return stream.ToArray();
    }
}
