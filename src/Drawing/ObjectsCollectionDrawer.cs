/*
 * Paints a set of positioned objects into a viewport. It shifts the Graphics origin so the
 * viewport center lands mid-area, clips to the viewport rectangle and fills the background. It
 * then hands each object to the drawer registered for it in the drawer map. Objects that have no
 * drawer are skipped.
 */
namespace Fractals.Drawing
{
	using System.Collections.Generic;
	using System.Drawing;

	using Fractals.Core;
	using Fractals.Geometry;


	public class ObjectsCollectionDrawer
	{
		readonly ObjectDrawerMap drawers;

		public ObjectsCollectionDrawer()
		{
			drawers = new ObjectDrawerMap();
			this.BackgroundPen = new Pen(Color.White);
		}

		public ObjectDrawerMap Drawers
		{
			get { return drawers; }
		}

		public Pen BackgroundPen { get; set; }

		public void Draw(Graphics g, Viewport viewport, IEnumerable<PositionedObject> objects)
		{
			// TranslateTransform adds to the existing transform, so each Draw call needs a
			// Graphics whose transform has not been shifted yet. The translation comes first so
			// the clip and fill use world coordinates.
			TranslateToViewportCenter(g, viewport);
			using (var clip = new Region(viewport.CircumscribedRectangle))
			{
				g.Clip = clip;
			}

			g.FillRectangle(
				BackgroundPen.Brush,
				viewport.CircumscribedRectangle.Left,
				viewport.CircumscribedRectangle.Top,
				viewport.CircumscribedRectangle.Width,
				viewport.CircumscribedRectangle.Height);

			foreach (var obj in objects)
			{
				var drawer = drawers[obj];
				if (drawer != null)
				{
					drawer.Draw(g, obj, viewport);
				}
			}
		}

		static void TranslateToViewportCenter(Graphics g, Viewport viewport)
		{
			// Example: a center of (100, 50) in a 600x400 viewport gives an offset of (200, 150),
			// so the world point (100, 50) is drawn at pixel (300, 200).
			g.TranslateTransform(
				-viewport.Center.X + viewport.Size.Width / 2.0f,
				-viewport.Center.Y + viewport.Size.Height / 2.0f);
		}
	}
}
