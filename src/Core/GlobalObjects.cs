/*
 * Exposes one shared ObjectContainer through Inst. It is created when the class is first used, and
 * the constructor is private.
 */
namespace Fractals.Core
{
	public class GlobalObjects :
		ObjectContainer
	{
		GlobalObjects()
		{
		}

		public static GlobalObjects Inst
		{
			get { return inst; }
		}

		static readonly GlobalObjects inst = new GlobalObjects();
	}
}
