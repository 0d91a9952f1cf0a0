#region Imports

using System;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 按字的索引表：每个码段（UnicodeRange）一组记录（CostBucket，倒排表的偏移），段外的字记在散列表中。
/// </summary>
internal sealed partial class SegmentIndex
{
    private readonly DataReader reader;
    private readonly List<Segment> segments = new List<Segment>();
    private Dictionary<int, CostBucket> looseEntries;
    private int entryCount;
    private bool modified;

    internal SegmentIndex(DataReader reader, ICollection<UnicodeRange> ranges)
    {
        this.reader = reader;
        foreach (UnicodeRange range in ranges)
            segments.Add(new Segment(range));
    }

    /// <summary>
    /// 由保存的状态还原。
    /// </summary>
    internal SegmentIndex(DataReader reader, IList<StateItem> items)
    {
        this.reader = reader;
        foreach (IList<StateItem> item in TlvHelper.GetValues<IList<StateItem>>(items, 1))
        {
            Segment segment = new Segment(new UnicodeRange(TlvHelper.GetValue<IList<StateItem>>(item, 1)));
            segments.Add(segment);
            int[] offsets = ToInts(TlvHelper.GetValue<byte[]>(item, 2));
            for (int i = 0; i < offsets.Length; i += 2)
                RecordHit(offsets[i], offsets[i + 1]);
        }
        int[] loose = ToInts(TlvHelper.GetValue<byte[]>(items, 2));
        for (int i = 0; i < loose.Length; i += 2)
            RecordHit(loose[i], loose[i + 1]);
        modified = false;
    }

    /// <summary>
    /// 字的记录；索引中没有这个字时为 null。
    /// </summary>
    internal CostBucket Find(int code)
    {
        foreach (Segment segment in segments)
            if (segment.GetRange().Covers(code))
                return segment.GetBuckets()[code - segment.GetRange().Start];
        CostBucket bucket = null;
        if (looseEntries != null) looseEntries.TryGetValue(code, out bucket);
        return bucket;
    }

    /// <summary>
    /// 索引中有没有这个字。
    /// </summary>
    public bool Covers(int code) => Find(code) != null;

    /// <summary>
    /// 建立完成：去掉没有记录的码段。
    /// </summary>
    internal void Finish()
    {
        segments.RemoveAll(segment => segment.GetUsed() == 0);
        modified = false;
    }

    private void AddLooseEntry(int key, int code)
    {
        looseEntries[key] = new CostBucket(code);
        entryCount++;
    }

    void IStateSource.SaveState(IList<StateItem> items)
    {
        foreach (Segment segment in segments)
        {
            List<int> offsets = new List<int>();
            CostBucket[] buckets = segment.GetBuckets();
            for (int i = 0; i < buckets.Length; i++)
                if (buckets[i] != null) offsets.AddRange(new int[] { segment.GetRange().Start + i, buckets[i].GetOffset() });
            items.Add(new StateItem(1, new List<StateItem> { new StateItem(1, segment.GetRange()), new StateItem(2, ToBytes(offsets)) }));
        }
        List<int> loose = new List<int>();
        if (looseEntries != null)
            foreach (KeyValuePair<int, CostBucket> pair in looseEntries)
                loose.AddRange(new int[] { pair.Key, pair.Value.GetOffset() });
        items.Add(new StateItem(2, ToBytes(loose)));
    }

    private static byte[] ToBytes(List<int> values)
    {
        byte[] bytes = new byte[values.Count * 4];
        Buffer.BlockCopy(values.ToArray(), 0, bytes, 0, bytes.Length);
        return bytes;
    }

    private static int[] ToInts(byte[] bytes)
    {
        int[] values = new int[bytes == null ? 0 : bytes.Length / 4];
        if (values.Length > 0) Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
        return values;
    }

    /// <summary>
    /// 一个码段：范围、用到的首末码点、记录与用到的记录数。
    /// </summary>
    private sealed class Segment
    {
        private readonly UnicodeRange range;
        private readonly CostBucket[] buckets;
        private int first = int.MaxValue;
        private int last = -1;
        private int used;

        public Segment(UnicodeRange range)
        {
            this.range = range;
            buckets = new CostBucket[range.Count];
        }

        public UnicodeRange GetRange() => range;

        public CostBucket[] GetBuckets() => buckets;

        public int GetFirst() => first;

        public void SetFirst(int value) => first = value;

        public int GetLast() => last;

        public void SetLast(int value) => last = value;

        public int GetUsed() => used;

        public void SetUsed(int value) => used = value;
    }
}
