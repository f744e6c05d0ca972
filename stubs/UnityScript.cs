// Stand-in for the UnityScript runtime: only the call that the scripts make.
using System;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(object value)
		{
			return Convert.ToInt32(value);
		}
	}
}
