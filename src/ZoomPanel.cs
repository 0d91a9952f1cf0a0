/*
 * A display control whose zoom factor starts at 1 and is clamped on set to no less than 0.01.
 */
using System.Windows.Forms;

sealed class ZoomPanel : DisplayControl
{
	public ZoomPanel()
	{
	}

	public float Zoom()
	{
		return this.zoom;
	}

	public void Zoom(float value)
	{
		this.zoom = value > 0.01f ? value : 0.01f;
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
	}

	private float zoom = 1f;
}
