/*
 * Entry point. It registers the shared "Space" collection in GlobalObjects, then creates MainForm,
 * whose constructor reads that collection, and runs the form.
 */
namespace Fractals.Windows
{
	using System;
	using System.Windows.Forms;

	using Fractals.Core;
	using Fractals.Geometry;


	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			// This must come before new MainForm(), because the form looks up "Space" while it is
			// being constructed.
			Init();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}

		static void Init()
		{
			GlobalObjects.Inst.Add("Space", new PositionedObjectsCollection());
		}
	}
}
