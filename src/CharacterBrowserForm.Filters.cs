#region Imports

using System;

#endregion Imports

/// <summary>
/// 按部首查字窗体的筛选条件与结果行。
/// </summary>
public sealed partial class CharacterBrowserForm
{
    private sealed partial class SearchCriteria
    {
        /// <summary>
        /// 已选部首，笔画范围有序且不为负。
        /// </summary>
        public bool IsValid() => blockIndex >= 0 && rangeStart >= 0 && rangeStart <= rangeEnd && blocks != null;
    }

    private sealed partial class CodePointEntry
    {
        /// <summary>
        /// 汉字的码位。
        /// </summary>
        public int Code
        {
            get { return code; }
            set { code = value; SetCodePoint(value); }
        }

        /// <summary>
        /// 部首外的笔画数（所在行）。
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
    }

    private sealed partial class SearchQueryState
    {
        /// <summary>
        /// 部首的笔画数等于查询的数。
        /// </summary>
        public bool MatchesBlockValue(object item) => ((CodePointInfo)item).GetSortKey() == blockValue;

        /// <summary>
        /// 部首的读音以查询的文字开头（queryText 以“｜”起头）。
        /// </summary>
        public bool MatchesText(object item) => ((CodePointInfo)item).GetText().ToLowerInvariant().IndexOf(queryText, StringComparison.Ordinal) != -1;
    }

    private sealed partial class SearchResultState
    {
        /// <summary>
        /// 部首是查询之字的部首之一。
        /// </summary>
        public bool Matches(object item)
        {
            Record[] records = blockData.Radicals();
            if (records == null)
                return false;
            int radical = ((CodePointInfo)item).GetCodePoint();
            return Array.Exists(records, record => record.Value() == radical);
        }
    }
}
