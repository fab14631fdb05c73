/*
 * Renders through an off-screen bitmap. The callback draws into the bitmap's Graphics, and then
 * the finished image is copied to the target at its origin in one step.
 */
namespace Fractals.Drawing
{
	using System.Drawing;


	public static class GraphicsExtensions
	{
		public delegate void DrawDelegate(Graphics g);

		public static void DoubleBufferedDraw(this Graphics g, int imageWidth, int imageHeight, DrawDelegate drawFunc)
		{
			// A Bitmap cannot have a zero or negative size, so an empty area skips drawing
			// altogether.
			if (imageWidth < 1 || imageHeight < 1)
			{
				return;
			}

			using (var bmp = new Bitmap(imageWidth, imageHeight))
			{
				using (var gBmp = Graphics.FromImage(bmp))
				{
					drawFunc(gBmp);
				}
				g.DrawImageUnscaled(bmp, 0, 0);
			}
		}
	}
}
