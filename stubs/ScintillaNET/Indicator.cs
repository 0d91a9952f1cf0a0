// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
using System.Drawing;

namespace ScintillaNET
{
    /// <summary>一个指示器：画法、颜色，查找带有它的区段。</summary>
    public class Indicator
    {
        private readonly Scintilla owner;
        private readonly int number;

        internal Indicator(Scintilla owner, int number)
        {
            this.owner = owner;
            this.number = number;
        }

        public IndicatorStyle Style { get; set; }

        public Color Color { get; set; }

        /// <summary>range 中第一个带此指示器的区段，没有则为 null。</summary>
        public Range Search(Range range) => Search(range, null);

        /// <summary>range 中 after 之后第一个带此指示器的区段，没有则为 null。</summary>
        public Range Search(Range range, Range after)
        {
            int start = after == null ? range.Start : after.End;
            if (start < range.Start)
            {
                start = range.Start;
            }
            int[] run = owner.FindIndicatorRun(number, start, range.End);
            return run == null ? null : new Range(run[0], run[1], owner);
        }
    }
}
