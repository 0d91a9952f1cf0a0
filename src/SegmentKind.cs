/// <summary>
/// 片段的种类。
/// </summary>
public enum SegmentKind
{
}
