using System;

/// <summary>Base class used for representations for the View class (e.g. normal List and tile representation)</summary>
internal abstract class ItemRendererBase : System.IDisposable
{
    /// <summary>Draw the entry</summary>
    /// <param name="e">View event args provided for this paint operation</param>
    /// <param name="graphics">The suggested Graphics object (use unless smoothing and clipping and stuff like that)</param>
    /// <param name="bounds">Bounding rectangle</param>
    /// <param name="item">Associated user item</param>
    public virtual bool DrawItem(System.Windows.Forms.DrawListViewItemEventArgs e, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, object item)
    {
        return false;   // Use the default
    }

    /// <summary>Draw one cell of the entry (Details view)</summary>
    /// <param name="e">View event args provided for this paint operation</param>
    /// <param name="graphics">The suggested Graphics object</param>
    /// <param name="bounds">Bounding rectangle of the cell</param>
    /// <param name="item">Associated user item</param>
    public virtual bool DrawSubItem(System.Windows.Forms.DrawListViewSubItemEventArgs e, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds, object item)
    {
        return false;   // Use the default
    }

    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
