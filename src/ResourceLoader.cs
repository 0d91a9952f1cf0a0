/*
 * Loads tables from resource packages. Initialize opens the main package and passes it to
 * UseArchive. LoadBlocks, LoadRecords and LoadPairMap read entries from GetArchive(), while
 * LoadListMap, LoadRanges and LoadRawBytes open a package for each call and dispose it afterwards.
 * Binary entries are read with DataReader's ReadInt and ReadCount; ReadWordIndex and ReadIntFile
 * parse text files line by line and return null when the file is missing.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

#endregion Imports

/// <summary>
/// 资源加载器。
/// </summary>
internal static partial class ResourceLoader
{
    private static void Initialize()
    {
        Log.TraceLine(StringTable.Get(1483877617));
        mainArchive = OpenPackage(StringTable.Get(1483877578));
        properties = new CharacterProperties();
        UseArchive(mainArchive);
        Log.TraceLine(StringTable.Get(1483877597));
    }

    #region ValueList

    /// <summary>
    /// 获取部类包列表。
    /// </summary>
    public static RadicalStrokeRows[] LoadBlocks() {
        Log.TraceLine(StringTable.Get(1483877487));
        var p = GetArchive();
        using (var s = p.GetEntry(StringTable.Get(1483877440)).OpenStream())
        using (var reader = new DataReader(s))
        {
            // The block count comes from CodePointInfo, not from the entry. For each block the
            // entry holds a group count, then per group a type value, an item count and that many
            // values, each added to the block's rows under that type.
            var ret = new RadicalStrokeRows[CodePointInfo.GetBlockCount()];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = new RadicalStrokeRows();
                int count = reader.ReadInt(1);
                for (int j = 0; j < count; j++)
                {
                    int t = reader.ReadInt(1);
                    int k = reader.ReadInt(2);
                    for (int l = 0; l < k; l++)
                        ret[i].Add(t, reader.ReadInt(3));
                }
            }
            Log.TraceLine(StringTable.Get(1483877468));
            return ret;
        }
    }

    /// <summary>
    /// 获取部首包列表。
    /// </summary>
    static Record[] LoadRecords() {
        Log.TraceLine(StringTable.Get(1483877436));
        var p = GetArchive();
        using (var s = p.GetEntry(StringTable.Get(1483877862)).OpenStream())
        using (var reader = new DataReader(s))
        {
            // The array length is the count at the head of the entry, followed by one value per
            // record.
            var data = new Record[reader.ReadCount()];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Record.FromCode(reader.ReadInt(2));
            }
            Log.TraceLine(StringTable.Get(1483877873));
            return data;
        }
    }

    /// <summary>
    /// 获取部首取键模式。
    /// </summary>
    /// <param name="part">部类包名。</param>
    public static System.Collections.Generic.Dictionary<int, int[]>
        LoadPairMap(string part) {
        Log.TraceLine(StringTable.Get(1483877798));
        var p = GetArchive();
        using (var s = p.GetEntry(part).OpenStream())
        using (var reader = new DataReader(s))
        {
            // The entry is read in two passes: first every head with its list length, then the
            // lists in the same head order, each sorted in place after it is read.
            int count = reader.ReadInt(2);
            var ret = new System.Collections.Generic.Dictionary<int, int[]>();
            int[] headList = new int[count];
            for (int i = 0; i < count; i++)
            {
                headList[i] = reader.ReadInt(3);
                ret[headList[i]] = new int[reader.ReadInt(2)];
            }
            for (int i = 0; i < count; i++)
            {
                int[] list = ret[headList[i]];
                for (int j = 0; j < list.Length; j++)
                    list[j] = reader.ReadInt(3);
                Array.Sort(list);
            }
            Log.TraceLine(StringTable.Get(1483877822));
            return ret;
        }
    }

    /// <summary>
    /// 获取包属性。
    /// </summary>
    /// <param name="name">包名。</param>
    public static System.Collections.Generic
        .Dictionary<int, int[]> LoadListMap(string name) {
        Log.TraceLine(StringTable.Get(1483877781));
        // A package opened per call is disposed together with its stream and reader.
        using (var p = OpenPackage(StringTable.Get(1483877738)))
        using (var s = p.GetEntry(name).OpenStream())
        using (var reader = new DataReader(s))
        {
            var ret = new System.Collections.Generic
                    .Dictionary<int, int[]>();
            // Unlike LoadPairMap, each head is followed directly by its length and values, and the
            // lists keep file order; a repeated head replaces the earlier list.
            int count = reader.ReadInt(2);
            for (int i = 0; i < count; i++)
            {
                int head = reader.ReadInt(3);
                ret[head] = new int[reader.ReadInt(2)];
                for (int j = 0; j < ret[head].Length; j++)
                    ret[head][j] = reader.ReadInt(3);
            }
            Log.TraceLine(StringTable.Get(1483877753));
            return ret;
        }
    }

    /// <summary>
    /// 获取源舍弃码元组。
    /// </summary>
    public static
        KeyValuePair<int, int>[] LoadRanges() {
        Log.TraceLine(StringTable.Get(1483877725));
        using (var p = OpenPackage(StringTable.Get(1483877738)))
        using (var s = p.GetEntry(StringTable.Get(1483877681)).OpenStream())
        using (var reader = new DataReader(s))
        {
            int length = reader.ReadCount();
            var ret = new KeyValuePair<int, int>[length];
            for (int i = 0; i < length; i++)
            {
                // Each pair is a value read with ReadInt(3), then a count read with ReadCount, in
                // that order.
                ret[i] = new KeyValuePair<int, int>(reader.ReadInt(3), reader.ReadCount());
            }
            return ret;
        }
    }

    /// <summary>
    /// 展开索引映射。
    /// </summary>
    public static byte[] LoadRawBytes() {
        Log.TraceLine(StringTable.Get(1483877781));
        using (var archive = OpenPackage(StringTable.Get(1483877738)))
        {
            // The whole entry is returned unparsed, and the package is closed once the bytes are
            // read.
            return archive.GetEntry(StringTable.Get(1483877632)).ReadAllBytes();
        }
    }

    /// <summary>
    /// 段值表。
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, int>
        ReadWordIndex(string part) {
        int groupCount = 0;
        // A missing file gives null rather than an empty map.
        if (!File.Exists(part)) return null;
        Log.TraceLine(StringTable.Get(1483877654) + part);
        var ret = new System.Collections
                .Generic.Dictionary<int, int>();
        // Encoding.Default is used unless a byte order mark names another encoding.
        using (var reader = new StreamReader(part, Encoding.Default, true))
        {
            var separators = new char[] { ' ', '\t' };
            while (reader.Peek() != -1)
            {
                string[] fields = reader.ReadLine().Split(
                            separators, StringSplitOptions.RemoveEmptyEntries);

                // 放弃字符
                if (fields.Length < 2 || fields[0][0] == '#') continue;

                // 放弃空档
                int[] result = Array.FindAll(
                    Array.ConvertAll(fields, ParseKey),
                    IsKeyUsed);

                // Lines with fewer than two fields, or starting with '#', are skipped. Keys
                // rejected by IsKeyUsed after ParseKey are dropped, and a line needs at least two
                // keys left to form a group.
                if (result.Length <= 1) continue;

                // 添加新的比较组
                groupCount++;
                // All keys in a line share one group number. If any key already has one, the new
                // keys join that group; otherwise they all get the new groupCount. Example: line
                // "a b" gives both 1, then line "b c" gives c the 1 from b.
                bool exist = false;
                int score = 0;
                foreach (int key in result)
                {
                    if (ret.TryGetValue(key, out score))
                    {
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    foreach (int key in result)
                    {
                        if (!ret.ContainsKey(key))
                            ret.Add(key, score);
                    }
                }
                else
                {
                    // A key repeated within the same new line is printed to the console instead of
                    // being added.
                    foreach (int key in result)
                    {
                        if (ret.ContainsKey(key))
                            System.Console.WriteLine(key);
                        else
                            ret.Add(key, groupCount);
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 字根表。
    /// </summary>
    public static System.Collections.Generic.List<int>
        ReadIntFile(string part) {
        if (!File.Exists(part)) return null;
        Log.TraceLine(StringTable.Get(1483878130) + part);
        var ret = new System.Collections
                .Generic.List<int>();
        using (var reader = new StreamReader(part, Encoding.Default, true))
        {
            while (reader.Peek() != -1)
            {
                string line = reader.ReadLine();
                // Empty lines and lines starting with '#' are skipped. Every other line is turned
                // into codes by CharCodes.FromText and zero codes are dropped, so the result is
                // one flat list across all lines.
                if (line.Length == 0 || line[0] == '#') continue;

                // 放弃空档
                ret.AddRange(Array.FindAll(
                    CharCodes.FromText(line),
                    (int key) => key != 0));
            }
        }
        return ret;
    }

    #endregion ValueList
}
