// Stand-ins for the Boo and UnityScript runtimes: only the calls that the scripts make.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}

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
