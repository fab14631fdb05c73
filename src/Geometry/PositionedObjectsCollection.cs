/*
 * Holds an ordered list of scene objects plus an index that remembers, for each exact runtime
 * type, the first object added of that type. Enumeration and GetAll yield the list in insertion
 * order, and Get<T> answers from the index.
 */
namespace Fractals.Geometry
{
	using System;
	using System.Collections.Generic;
	using System.Linq;


	public class PositionedObjectsCollection : IEnumerable<PositionedObject>
	{
		#region Public interface

		public void Add(PositionedObject obj)
		{
			objects.Add(obj);
			// Only the first object of each type is indexed. Later ones of that type go into the
			// list, but Get<T> keeps returning the first.
			if (!singleObjects.ContainsKey(obj.GetType()))
			{
				singleObjects.Add(obj.GetType(), obj);
			}
		}

		public void Remove(PositionedObject obj)
		{
			objects.Remove(obj);
		}

		public T Get<T>() where T : PositionedObject
		{
			// Matching is by exact runtime type. Asking for a base class finds only objects whose
			// type is exactly that class.
			if (!singleObjects.ContainsKey(typeof(T)))
			{
				return null;
			}
			return (T)singleObjects[typeof(T)];
		}

		public IEnumerable<PositionedObject> GetAll()
		{
			// Returns the list itself, so callers see later changes. Calling Add or Remove while
			// it is being enumerated throws.
			return this.objects;
		}

		public IEnumerator<PositionedObject> GetEnumerator()
		{
			return this.objects.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public bool Contains(PositionedObject obj)
		{
			return this.objects.Contains(obj);
		}

		#endregion

		readonly List<PositionedObject> objects = new List<PositionedObject>();
		readonly Dictionary<Type, PositionedObject> singleObjects = new Dictionary<Type, PositionedObject>();
	}
}
