/// <summary>
/// 片段：SegmentEventArgs 所说的两个片段之一。
/// </summary>
public abstract class TextSegment
{
}
