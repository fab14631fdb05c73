/*
 * Stores objects in two separate registries, one keyed by each object's runtime type and one by a
 * name the caller chooses. Get returns the stored object cast to the requested type.
 */
namespace Fractals.Core
{
	using System;
	using System.Collections.Generic;


	public class ObjectContainer
	{
		public void Add(string name, object obj)
		{
			namedObjects.Add(name, obj);
		}

		public void Add(object obj)
		{
			// Keys on the exact runtime type, so Get<T> finds the object only when T is that type,
			// not a base class or interface. Adding a second object of the same type throws.
			objects.Add(obj.GetType(), obj);
		}

		public T Get<T>()
		{
			// A missing entry comes back as null.
			return (T)objects.GetValueOrDefault(typeof(T));
		}

		public T Get<T>(string name)
		{
			return (T)namedObjects.GetValueOrDefault(name);
		}


		readonly Dictionary<Type, object> objects = new Dictionary<Type, object>();
		readonly Dictionary<string, object> namedObjects = new Dictionary<string, object>();
	}
}
