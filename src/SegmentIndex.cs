/*
 * Records a code under a key. RecordHit finds the first segment whose range covers the key, widens
 * that segment's first and last bounds, and either creates a bucket at the key's offset or adds
 * the code to the existing bucket. Keys that no segment covers go into a dictionary created on
 * first use.
 */
#region Imports

using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 按字的索引表：记下一个字的记录（在它所属的码段中，或段外的散列表中）。
/// </summary>
internal sealed partial class SegmentIndex : IWordSource, IStateSource
{
	internal void RecordHit(int key, int code)
	{
		foreach (Segment section in segments)
		{
			if (!section.GetRange().Covers(key)) continue; // 不在此段范围内

			if (key < section.GetFirst()) section.SetFirst(key); // 终点前置
			if (key > section.GetLast()) section.SetLast(key); // 终点后置
			// The bucket index is relative to the range start: with a range starting at 100, key
			// 105 uses bucket 5.
			int index = key - section.GetRange().Start; // 相对下标
			CostBucket bag = section.GetBuckets()[index];
			if (bag == null)
			{
				section.GetBuckets()[index] = new CostBucket(code);
				// entryCount and the segment's used count grow only when a new bucket is created.
				entryCount++;

				// 该段中包被使用的个数
				section.SetUsed(section.GetUsed() + 1);
			}
			else
			{
				bag.Add(code); // 重码计数
				modified = true;
			}
			return;
		}
		Log.TraceLine(StringTable.Get(1483887228) + key + StringTable.Get(1483887181));

		// 使用字典表记录独立成员
		if (looseEntries == null)
			looseEntries = new Dictionary<int, CostBucket>(17);
		AddLooseEntry(key, code);
	}
}
