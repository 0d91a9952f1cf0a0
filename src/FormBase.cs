#region Imports

using System;
using System.Windows.Forms;

#endregion Imports

/// <summary>
/// 工具窗体的基类：保存程序上下文与主窗口。
/// </summary>
public class FormBase : Form
{
    private BlockContext host;
    private Form ownerForm;

    /// <summary>
    /// 设置程序上下文。
    /// </summary>
    public void SetHost(BlockContext value) => host = value;

    /// <summary>
    /// 设置打开本窗体的窗口。
    /// </summary>
    public void SetOwnerForm(Form value) => ownerForm = value;

    /// <summary>
    /// 取得程序上下文。GetContext 与 GetApplication 是它的别名。
    /// </summary>
    public BlockContext GetHost() => host;

    public BlockContext GetContext() => host;

    public BlockContext GetApplication() => host;

    /// <summary>
    /// 取得主窗口：打开链上第一个不是工具窗体的窗口。
    /// </summary>
    public Form GetMainWindow() => ownerForm is FormBase form ? form.GetMainWindow() : ownerForm;

    public Form GetMainView() => GetMainWindow();

    public Form GetViewer() => GetMainWindow();

    public Form GetOwnerWindow() => GetMainWindow();

    /// <summary>
    /// 设置改变后刷新显示。
    /// </summary>
    protected virtual void RefreshDisplay()
    {
    }

    /// <summary>
    /// 窗体激活时把焦点交给内容。
    /// </summary>
    protected virtual void OnFocusContent()
    {
    }

    /// <summary>
    /// 窗体关闭时释放资源。
    /// </summary>
    protected virtual void ReleaseResources()
    {
    }

    /// <summary>
    /// Mono 的组合框画不出比框高的文字行（中文的后备字体行高较大），工具栏的字体（菜单字体 11 磅）下组合框中的中文是空白的：工具栏上的组合框用窗体的字体。
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        UseFormFont(this);
    }

    private void UseFormFont(Control parent)
    {
        foreach (Control control in parent.Controls)
        {
            if (control is ComboBox && parent is ToolStrip) control.Font = Font;
            UseFormFont(control);
        }
    }

    protected override void OnActivated(EventArgs e)
    {
        base.OnActivated(e);
        RefreshDisplay();
        OnFocusContent();
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        ReleaseResources();
        base.OnFormClosed(e);
    }
}
