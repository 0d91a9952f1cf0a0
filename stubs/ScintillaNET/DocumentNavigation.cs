// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>插入符走过的行的历史：后退与前进。</summary>
    public class DocumentNavigation
    {
        private readonly Scintilla owner;

        internal DocumentNavigation(Scintilla owner) => this.owner = owner;

        public void NavigateBackward() => owner.Navigate(-1);

        public void NavigateForward() => owner.Navigate(1);
    }
}
