/*
 * Finds candidate entries whose code sequences match an inquiry, and scores them. GetRoutes uses a
 * direct lookup when fewer than 30 entries match the inquiry's codes; otherwise BuildRoutes
 * intersects the per-root lists, starting from the shortest. ApplyScores counts how many roots
 * list each candidate, keeps those above a threshold, and adds or boosts scores in the caller's
 * dictionary from head and tail code matches. WritePostings writes each level-0 code's sorted list
 * followed by its level-1 list, and records each offset in entryTable.
 */
#region Imports

using System;
using System.Collections.Generic;

#endregion Imports

/// <summary>
/// 检索系统。
/// </summary>
internal sealed partial class CjkIndexBuilder : IStateSource
{

    /// <summary>
    /// 得到兼容模式的候选列表。
    /// </summary>
    /// <param name="inquiry">检索信息。</param>
    internal IList<RouteEntry> GetRoutes(CodeSequence inquiry)
    {
        Log.TraceLine(StringTable.Get(1483889522) + inquiry.GetName());
        // The 30-match threshold picks the path: small result sets are read directly, and larger
        // ones go through intersection.
        if (ResourceLoader.CountMatches(entryTable, inquiry.GetCodes()) < 30)
            return GetDirectRoutes(inquiry);
        else
            return BuildRoutes(inquiry);
    }

    //--- 一般兼容 ----------------------------------------

    /// <summary>
    /// 通过求交集得到兼容模式的候选列表。
    /// </summary>
    /// <param name="inquiry">检索信息。</param>
    IList<RouteEntry> BuildRoutes(CodeSequence inquiry)
    {
        List<RouteEntry> results = new List<RouteEntry>();
        int[] key = inquiry.GetCodes();
        CodePointEntry[] roots = BuildRanges(
            inquiry, false);
        int rootCount = roots.Length;
        int[] rootCost = new int[rootCount];
        int minCost = int.MaxValue;
        int bestIndex = -1;
        // The first pass estimates each root's cost as the size of its own entry plus those of its
        // assists in entryTable. A zero cost means no candidate can match that root, so the whole
        // search returns null.
        for (int i = 0; i < rootCount; i++)
        {
            int root = roots[i].GetCode();
            int cost = entryTable.Covers(root)
                ? MeasureEntry(root)
                : 0;
            ICollection<int> assists = ResourceLoader.GetAssists(root, ByteMode.All);
            if (CollectionHelper.HasItems(assists))
            {
                foreach (int assist in assists)
                {
                    if (entryTable.Covers(assist))
                        cost += MeasureEntry(assist);
                }
            }
            if (cost == 0) return null; // 剪枝
            rootCost[i] = cost;
            if (cost < minCost)
            {
                minCost = cost;
                bestIndex = i;
            }
        }

        // BuildSearchLists gives one list per root; a null result ends the search.
        List<int>[] matchedLists = BuildSearchLists(
            roots, true, true);
        if (matchedLists == null) return null; // 剪枝
        Log.TraceLine(StringTable.Get(1483889493) + matchedLists.Length + StringTable.Get(1483889456));

        // 最佳匹配
        rootCount = matchedLists.Length;
        // The shortest matched list becomes the seed, so the dictionaries stay small. If no list
        // is shorter than the first-pass minimum, bestIndex keeps the root chosen by cost.
        for (int i = 0; i < rootCount; i++)
        {
            List<int> root = matchedLists[i];
            if (root.Count < minCost)
            {
                minCost = root.Count;
                bestIndex = i;
            }
        }

        // 分解为 Dictionary 加快查找速度
        Dictionary<int, int>
            source = new Dictionary<int, int>(minCost), // 原
            target = new Dictionary<int, int>(minCost); // 目的
        // source starts as the seed's codes, and each later list keeps only codes already in
        // source, so source ends as the codes found in every list. Example: seed {3,5,8}, then
        // {5,8,9} leaves {5,8}, then {8} leaves {8}; an empty round returns null.
        foreach (int root in matchedLists[bestIndex])
        {
            source[root] = 0;
        }

        // 第一个 Dictionary 作为后续过滤的条件
        for (int i = 0; i < rootCount; i++)
        {
            if (i == bestIndex)
                continue; // 不能和自己求交

            foreach (int root in matchedLists[i])
            {
                int obj;
                if (source.TryGetValue(root, out obj) &&
                    !target.ContainsKey(root))
                {
                    target.Add(root, 0);
                }
            }

            // 是否有交集
            if (target.Count == 0) return null; // 剪枝

            // 准备下一轮
            source = target;
            // Each round gets a fresh target, so codes from earlier rounds are not carried over.
            target = new Dictionary<int, int>();
        }

        if (source.Count == 0) return null; // 剪枝
        foreach (int root in source.Keys)
        {
            if (root == 0) continue;

            string text = settingsStore.GetText(root);
            bool ok = true;
            int[] treeList = CharCodes.FromText(text);
            // A survivor must have exactly as many codes as the inquiry and must not be the
            // inquiry itself. Each position is then compared with CodesMatch, and a single
            // mismatch drops the candidate.
            if (treeList.Length != key.Length || // 厚度相同
                text == inquiry.GetName()) // 不是当前部首
            {
                continue;
            }

            // 部件吻合
            for (int i = 0; i < key.Length; i++)
            {
                if (!ResourceLoader.CodesMatch(treeList[i], key[i]))
                {
                    ok = false;
                    break;
                }
            }
            if (!ok) continue;

            // Each result pairs the text with the label of its cost bucket.
            results.Add(new RouteEntry(text,
                settingsStore.GetBucket(text).ToLabel()));
        }
        return results;
    }

    //--- 较短一般兼容 ----------------------------------------

    /// <summary>
    /// 直接得到兼容模式的候选列表。
    /// </summary>
    /// <param name="inquiry">检索信息。</param>
    IList<RouteEntry> GetDirectRoutes(CodeSequence inquiry)
    {
        List<RouteEntry> results = new List<RouteEntry>();
        // FindTexts gives the matching texts at once. The inquiry itself is excluded, and only
        // texts whose bucket passes CostBucket.IsUsable are returned.
        string[] found = ResourceLoader.FindTexts(entryTable, inquiry.GetCodes());

        Log.TraceLine(StringTable.Get(1483889493) + found.Length + StringTable.Get(1483889421));
        foreach (string text in found)
        {
            if (inquiry.GetName() == text)
                continue; // 不是当前部首

            CostBucket bucket = settingsStore.GetBucket(text);
            if (CostBucket.IsUsable(bucket))
            {
                results.Add(new RouteEntry(text, bucket.ToLabel()));
                Log.TraceLine(StringTable.Get(1483889895));
            }
        }
        return results;
    }

    //--- 高级兼容 ----------------------------------------

    /// <summary>
    /// 更新高级兼容候选。
    /// </summary>
    /// <param name="inquiry">检索信息。</param>
    /// <param name="glyphItemList">候选结果。</param>
    internal void ApplyScores(
        CodeSequence inquiry, Dictionary<string, Score> glyphItemList)
    {
        RouteOptions setting = inquiry.GetOptions();
        Log.TraceLine(StringTable.Get(1483889876) + inquiry.GetName());

        // Unlike BuildRoutes, ranges here are built with true, and whether lower and upper bounds
        // apply comes from the inquiry's options.
        CodePointEntry[] rootArray = BuildRanges(inquiry, true);
        Log.TraceLine(StringTable.Get(1483889838));

        List<int>[] matchedLists = BuildSearchLists(
            rootArray,
            setting.UsesLowerBound(),
            setting.UsesUpperBound());
        Log.TraceLine(StringTable.Get(1483889797));

        Dictionary<int, int> root2count = new Dictionary<int, int>();
        List<int> pass = new List<int>();
        int size = rootArray.Length;
        // halfSize is the vote threshold. With 6 roots it is max(3-1,1)=2, so a candidate needs
        // more than 2 votes; with 1 to 3 roots it is 1.
        int halfSize = Math.Max((size >> 1) - 1, 1);
        for (int n = 0; n < size; n++)
        {
            CodePointEntry root = rootArray[n];
            // A root with a level above zero votes with weight 2, any other with 1.
            int increment = root.GetLevel() > 0 ?
                2 :
                1;

            List<int> matchedTree = matchedLists[n];
            foreach (int root2 in matchedTree)
            {
                int count;
                // A new candidate starts at its increment. An existing one gains 2 from a level
                // root (count++ then ++count) or 1 otherwise. Example: a level-0 vote then a
                // level-1 vote give 1, then 3.
                if (root2count.TryGetValue(root2, out count))
                {
                    if (increment == 2) count++;
                    root2count[root2] = ++count;
                }
                else
                {
                    root2count.Add(root2, count = increment);
                }

                // With a single root every candidate passes; otherwise a candidate passes once its
                // votes exceed halfSize. pass holds each code once.
                if ((count > halfSize || size == 1) &&
                      !pass.Contains(root2))
                    pass.Add(root2);
            }
        }

        // 如果没有通过者，停止排序
        if (pass.Count == 0) return;
        // The loop below pairs list[i] with pass[i], so the texts from GetTexts are read in this
        // sorted order.
        pass.Sort();
        Log.TraceLine(StringTable.Get(1483889776));

        // 转换候选键为编码
        IList<string> list = settingsStore.GetTexts(pass);
        int keyCount = inquiry.GetCodes().Length;
        // Candidates are walked backwards. A text already in glyphItemList only has its score
        // boosted and is not rescored.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            string code = list[i];
            Score oldRecord;
            if (glyphItemList.TryGetValue(code, out oldRecord))
            {
                // 之前已经有这个字符了，提高效用系数
                glyphItemList[code] = oldRecord.Boost();
                continue;
            }

            // 新候选
            int count = root2count[pass[i]]; // 重码计数

            // The inquiry's own text gets a fixed score of 100.
            if (code == inquiry.GetName())
            {
                count = 100;
            }
            else
            {
                int[] childTree = CharCodes.FromText(code);
                int childKeyCount = childTree.Length; // 码数检查
                // A min or max count of 0 means no limit on the candidate's length.
                if (setting.GetMinCount() != 0 &&
                    childKeyCount < setting.GetMinCount())
                {
                    continue; // 要求最小码数
                }
                if (setting.GetMaxCount() != 0 &&
                    childKeyCount > setting.GetMaxCount())
                {
                    continue; // 要求最大码数
                }
                // When the vote count equals the inquiry's code count and the candidate has the
                // same length, 15 is added.
                if (count == keyCount &&
                    childKeyCount == keyCount)
                {
                    count += 15; // 增加嫌疑
                }
                int childSame = 0, // 起首符合个数
                    rootSame = 0,
                    index = 0,
                    lastIndex = keyCount - 1,
                    childLastIndex = childKeyCount - 1;
                bool failed = false;
                // The loop walks from the head forward and from the tail backward at once, up to
                // the shorter length. A match adds 1, plus 3 at the first position, and extends
                // its run; a mismatch ends the run, and a run longer than 1 is added again. A
                // mismatch at position 0 drops the candidate when the options require head or
                // tail.
                while (index < keyCount && index < childKeyCount)
                {
                    int rootKey = inquiry.GetCodes()[index];
                    if (ResourceLoader.CodesMatch(childTree[index], rootKey))
                    {
                        // 对比成功
                        count++;
                        childSame++;
                        if (index == 0) // 头部匹配
                        {
                            count += 3;
                        }
                    }
                    else
                    {
                        if (index == 0 && // 头部不匹配
                            setting.RequiresHead())
                        {
                            failed = true; // 失败返回
                            break;
                        }
                        if (childSame > 1)
                        {
                            // 与上不同时，对上次连续符合加重计分
                            count += childSame;
                        }
                        childSame = 0; // 再次开始计数
                    }

                    rootKey = inquiry.GetCodes()[lastIndex];
                    if (ResourceLoader.CodesMatch(childTree[childLastIndex], rootKey))
                    {
                        // 对比成功
                        count++;
                        rootSame++;
                        if (index == 0)
                        {
                            count += 3;
                        }
                    }
                    else
                    {
                        if (index == 0 && setting.RequiresTail())
                        {
                            failed = true; // 失败返回
                            break;
                        }
                        if (rootSame > 1)
                        {
                            // 与上不同时，对上次连续符合加重计分
                            count += rootSame;
                        }
                        rootSame = 0; // 再次开始计数
                    }
                    index++;
                    lastIndex--;
                    childLastIndex--;
                }
                if (failed) continue;
                // Runs still unbroken at the end are added once more.
                count += childSame + rootSame;
                // A full head match with equal lengths fixes the score at 99. With unequal lengths
                // it adds 4/5 of the length ratio: 3 codes against 5 gives 3*100/5=60, then
                // 60*4/5=48.
                if (childSame == childKeyCount || childSame == keyCount)
                {
                    if (childKeyCount == keyCount)
                        count = 99;
                    else
                        count += ((childKeyCount < keyCount ?
                            childKeyCount * 100 / keyCount :
                            keyCount * 100 / childKeyCount)
                            * 4 / 5);
                }
                // A full tail match adds the same ratio bonus, but only when the lengths differ.
                if (childKeyCount != keyCount && (rootSame == childKeyCount || rootSame == keyCount))
                    count += ((childKeyCount < keyCount ?
                        childKeyCount * 100 / keyCount :
                        keyCount * 100 / childKeyCount)
                        * 4 / 5);
            }

            glyphItemList.Add(code, new Score(count));
        }
        Log.TraceLine(StringTable.Get(1483889754));
    }

    /// <summary>
    /// 把索引表中各字的倒排表写入数据，并记下各字的位置。
    /// </summary>
    /// <param name="tableList">索引表。</param>
    void WritePostings(
        Dictionary<int, List<int>> tableList)
    {
        // A new source id is taken, and start marks the base that entry offsets are measured from.
        sourceId = context.CreateId();
        long start = context.GetPosition();
        Log.TraceLine(StringTable.Get(1483889715) + start.ToString(StringTable.Get(1483888925)));
        // The leading value is written before any list, so recorded offsets begin after it.
        context.WriteInt(0, 1);

        foreach (KeyValuePair<int, List<int>> item in tableList)
        {
            CodePointEntry pack = CodePointEntry.FromKey(item.Key);
            // Only level-0 keys begin a record. The same code's level-1 list follows it, or an
            // empty count when there is none, so each offset saved by RecordHit points at two
            // lists in a row.
            if (pack.GetLevel() > 0) continue;
            entryTable.RecordHit(pack.GetCode(),
                (int)(context.GetPosition() - start));
            // The list is sorted in place, which changes the caller's dictionary value.
            item.Value.Sort();
            context.WriteList(item.Value);
            CodePointEntry next = new CodePointEntry(1, pack.GetCode());
            List<int> list;
            bool ok = tableList.TryGetValue(
                 next.GetKey(), out list);
            if (!ok)
            {
                context.WriteListCount(0);
                continue;
            }
            context.WriteList(list);
        }

        Console.WriteLine(
            StringTable.Get(1483889694) + (context.GetPosition() - start));
    }
}
