// ScintillaNET 的替身（stubs/ScintillaNET）：只有 HanBox 调用的成员，在 RichTextBox 上做真实的工作。
namespace ScintillaNET
{
    /// <summary>撤消与重做；Begin/EndUndoAction 之间的改动算作一步。</summary>
    public class UndoRedo
    {
        private readonly Scintilla owner;

        internal UndoRedo(Scintilla owner) => this.owner = owner;

        public void BeginUndoAction() => owner.BeginGroup();

        public void EndUndoAction() => owner.EndGroup();

        public void Undo() => owner.Restore(true);

        public void Redo() => owner.Restore(false);
    }
}
