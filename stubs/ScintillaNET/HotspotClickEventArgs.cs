// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
using System;

namespace ScintillaNET
{
    /// <summary>点击热点样式的字符时的参数：字符的字节位置。</summary>
    public class HotspotClickEventArgs : EventArgs
    {
        public HotspotClickEventArgs(int position) => Position = position;

        public int Position { get; }
    }
}
