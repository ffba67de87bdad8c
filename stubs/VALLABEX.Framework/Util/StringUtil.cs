// Working replacement for the maker's VALLABEX.Framework, which is not to be had: only the members this project calls.
using System;

namespace VALLABEX.Framework.Util
{
	public static class StringUtil
	{
		public static String FirstCharToUpper(String s)
		{
			return Char.ToUpper(s[0]) + s.Substring(1);
		}
	}
}
