/*
 * Adds a Dictionary lookup that returns the value type's default instead of throwing when the key
 * is missing.
 */
namespace Fractals.Core
{
	using System.Collections.Generic;


	public static class DictionaryExtensions
	{
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
		{
			if (!dict.ContainsKey(key))
			{
				return default(TValue);
			}
			return dict[key];
		}
	}
}
