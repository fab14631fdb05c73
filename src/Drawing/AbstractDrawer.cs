namespace Fractals.Drawing
{
	using System.Drawing;

	using Fractals.Geometry;


	public abstract class AbstractDrawer
	{
		protected AbstractDrawer()
		{
			this.IsVisible = true;
		}

		public bool IsVisible { get; set; }

		public void Draw(Graphics g, PositionedObject obj, Viewport viewport)
		{
			if (IsVisible)
			{
				// if visible
				if (IsObjectVisibleInViewport(obj, viewport))
				{
					// finally draw
					DoDraw(g, obj, viewport);
				}
			}
		}

		protected abstract void DoDraw(Graphics g, PositionedObject obj, Viewport viewport);

		/// <summary>
		/// The default rectangle of PositionedObject is infinite, so such objects always pass.
		/// </summary>
		protected virtual bool IsObjectVisibleInViewport(PositionedObject obj, Viewport viewport)
		{
			using (var region = new Region(obj.CircumscribedRectangle))
			{
				return region.IsVisible(viewport.CircumscribedRectangle);
			}
		}
	}
}
