/// <summary>
/// 部件查字窗体。
/// </summary>
public sealed partial class KanjiLookupForm
{
	/// <summary>
	/// 部件查询：要包含的部件（含重复次数）、繁简范围与选中的 Unicode 分区。
	/// </summary>
	private sealed partial class SearchQuery
	{
		/// <summary>
		/// 查询中至少有一个部件时有效。
		/// </summary>
		internal bool IsValid() => this.Entries != null && this.Entries.Length > 0;
	}
}
