#region Imports

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

#endregion Imports

/// <summary>
/// 词语转换表（.tpt）的表项：分组（原字）→ 规则（目标字）→ 字词。
/// .tpt 文件为 UTF-8 文本，一行一项，以行首制表符的个数区分层次：
///   原字                                   （分组，行首无制表符）
///   \t目标字\t公式                          （规则）
///   \t\t字词\t注释\t序号\t圈号\t公式         （字词；序号、圈号为 0 或 1）
/// 字段内的 \ 、制表符与换行写作 \\、\t、\n、\r。
/// </summary>
public sealed partial class CharacterMap
{
    /// <summary>
    /// 规则分组：一个原字及其各条规则。
    /// </summary>
    public sealed class SymbolGroup
    {
        public int Tag { get; set; }

        public List<SymbolEntry> TagItems { get; } = new List<SymbolEntry>();

        public SymbolGroup(int tag) => Tag = tag;

        /// <summary>
        /// 读入词语转换表。
        /// </summary>
        public static List<SymbolGroup> Deserialize(string path) => Deserialize(path, new List<SymbolGroup>());

        /// <summary>
        /// 读入词语转换表并合并到 list：同一原字的分组、同一目标字的规则合为一项，已有的字词不重复添加。
        /// </summary>
        public static List<SymbolGroup> Deserialize(string path, List<SymbolGroup> list)
        {
            SymbolGroup group = null;
            SymbolEntry entry = null;
            int lineNumber = 0;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                lineNumber++;
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                int depth = 0;
                while (depth < line.Length && line[depth] == '\t')
                {
                    depth++;
                }
                string[] fields = line.Substring(depth).Split('\t');
                int tag = depth < 2 ? CharCodes.FirstCodePoint(fields[0]) : 0;
                if (depth == 0)
                {
                    group = list.Find(g => g.Tag == tag);
                    if (group == null)
                    {
                        list.Add(group = new SymbolGroup(tag));
                    }
                    entry = null;
                }
                else if (depth == 1 && group != null)
                {
                    entry = group.TagItems.Find(s => s.Tag == tag);
                    if (entry == null)
                    {
                        group.TagItems.Add(entry = new SymbolEntry { Tag = tag, Formula = Field(fields, 1) });
                    }
                }
                else if (depth == 2 && entry != null)
                {
                    string word = Field(fields, 0);
                    if (!entry.Codes.Exists(c => c.UsingTag == word))
                    {
                        entry.Codes.Add(new SymbolCode(word)
                        {
                            WordsComments = Field(fields, 1),
                            SerialNumber = Field(fields, 2) == "1",
                            IsEncircled = Field(fields, 3) == "1",
                            Formula = Field(fields, 4),
                        });
                    }
                }
                else
                {
                    throw new DataFormatException(path + "(" + lineNumber + ")：不是词语转换表的格式。");
                }
            }
            return list;
        }

        /// <summary>
        /// 把词语转换表写入文件，格式与 Deserialize 读入的相同。
        /// </summary>
        public static void Serialize(string path, List<SymbolGroup> list)
        {
            var text = new StringBuilder();
            foreach (SymbolGroup group in list)
            {
                text.Append(CharCodes.ToText(group.Tag)).Append('\n');
                foreach (SymbolEntry entry in group.TagItems)
                {
                    text.Append('\t').Append(CharCodes.ToText(entry.Tag)).Append('\t').Append(Escape(entry.Formula)).Append('\n');
                    foreach (SymbolCode code in entry.Codes)
                    {
                        text.Append("\t\t").Append(Escape(code.UsingTag))
                            .Append('\t').Append(Escape(code.WordsComments))
                            .Append('\t').Append(code.SerialNumber ? '1' : '0')
                            .Append('\t').Append(code.IsEncircled ? '1' : '0')
                            .Append('\t').Append(Escape(code.Formula)).Append('\n');
                    }
                }
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        private static string Field(string[] fields, int index)
            => index < fields.Length && fields[index].Length > 0 ? Unescape(fields[index]) : null;

        private static string Escape(string s)
            => s == null ? string.Empty : s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        private static string Unescape(string s)
        {
            var result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// 转换规则：原字在所列字词中转为目标字。
    /// </summary>
    public sealed class SymbolEntry
    {
        public int Tag { get; set; }

        public List<SymbolCode> Codes { get; } = new List<SymbolCode>();

        public string Formula { get; set; }
    }

    /// <summary>
    /// 规则所列的一个字词及其注释、序号、圈号与公式。
    /// </summary>
    public sealed class SymbolCode
    {
        public string UsingTag { get; set; }

        public string WordsComments { get; set; }

        public string Formula { get; set; }

        public bool SerialNumber { get; set; }

        public bool IsEncircled { get; set; }

        public SymbolCode(string usingTag) => UsingTag = usingTag;
    }
}
