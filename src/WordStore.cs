#region Imports

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

#endregion Imports

/// <summary>
/// 词库：词与它的记录（CostBucket：词的序号与词频）。CjkIndexBuilder 在它之上建立按字的索引，
/// 倒排表中记的是词的序号（从 1 起）。
/// </summary>
internal sealed class WordStore : IStateSource
{
    private readonly DataReader reader;
    private readonly Dictionary<string, CostBucket> entries = new Dictionary<string, CostBucket>(StringComparer.Ordinal);
    private List<string> texts = new List<string> { null };

    public WordStore(DataReader reader)
    {
        this.reader = reader;
    }

    /// <summary>
    /// 由保存的状态还原：词与词频按序号排列，每行一个“词\t词频”。
    /// </summary>
    public void Load(IList<StateItem> items)
    {
        string data = TlvHelper.GetValue<string>(items, 1);
        if (string.IsNullOrEmpty(data)) return;
        foreach (string line in data.Split('\n'))
        {
            int tab = line.IndexOf('\t');
            Set(line.Substring(0, tab), int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture));
        }
        Prepare(false);
        Normalize();
    }

    public int GetCount() => entries.Count;

    /// <summary>
    /// 词的记录；没有这个词时为 null。GetBucket 是它的别名。
    /// </summary>
    public CostBucket Get(string key)
    {
        CostBucket bucket;
        return entries.TryGetValue(key, out bucket) ? bucket : null;
    }

    public CostBucket GetBucket(string key) => Get(key);

    /// <summary>
    /// 设置词的词频；新词在下一次 Normalize 后才有序号。
    /// </summary>
    public void Set(string key, int value)
    {
        CostBucket bucket = new CostBucket(0);
        bucket.Add(value);
        CostBucket old = Get(key);
        if (old != null) bucket.SetOffset(old.GetOffset());
        entries[key] = bucket;
    }

    /// <summary>
    /// 排定词的次序：sorted 为真时按码点排序，否则保持加入的次序。
    /// </summary>
    public void Prepare(bool sorted)
    {
        List<string> keys = new List<string>(entries.Keys);
        if (sorted) keys.Sort(StringComparer.Ordinal);
        keys.Insert(0, null);
        texts = keys;
    }

    /// <summary>
    /// 按排定的次序给每个词编号（从 1 起）。
    /// </summary>
    public void Normalize()
    {
        for (int i = 1; i < texts.Count; i++)
            entries[texts[i]].SetOffset(i);
    }

    /// <summary>
    /// 按序号排列的词与记录。
    /// </summary>
    public IEnumerable<KeyValuePair<string, CostBucket>> GetEntries()
    {
        for (int i = 1; i < texts.Count; i++)
            yield return new KeyValuePair<string, CostBucket>(texts[i], entries[texts[i]]);
    }

    /// <summary>
    /// 序号对应的词。
    /// </summary>
    public string GetText(int id) => texts[id];

    /// <summary>
    /// 各序号对应的词，次序与输入相同。
    /// </summary>
    public IList<string> GetTexts(List<int> ids) => ids.ConvertAll(GetText);

    void IStateSource.SaveState(IList<StateItem> items)
    {
        StringBuilder builder = new StringBuilder();
        foreach (KeyValuePair<string, CostBucket> pair in GetEntries())
        {
            if (builder.Length > 0) builder.Append('\n');
            builder.Append(pair.Key).Append('\t').Append(pair.Value.GetCost().ToString(CultureInfo.InvariantCulture));
        }
        items.Add(new StateItem(1, builder.ToString()));
    }
}
