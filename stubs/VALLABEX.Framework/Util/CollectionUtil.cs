// Working replacement for the maker's VALLABEX.Framework, which is not to be had: only the members this project calls.
using System.Collections.Generic;

namespace VALLABEX.Framework.Util
{
	public static class CollectionUtil
	{
		public static IList<T> Join<T>(IList<T> first, IList<T> second)
		{
			List<T> result = new List<T>();
			foreach (IList<T> list in new IList<T>[] { first, second })
			{
				foreach (T item in list)
				{
					if (!result.Contains(item))
					{
						result.Add(item);
					}
				}
			}
			return result;
		}
	}
}
