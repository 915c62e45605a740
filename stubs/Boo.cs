// Stand-in for the Boo runtime (Boo.Lang.Runtime.RuntimeServices) that decompiled UnityScript
// classes call; no package serves it.
using System;

namespace Boo.Lang
{
	namespace Runtime
	{
		public static class RuntimeServices
		{
			// The + of UnityScript where one side is a string: the two join as text.
			public static string op_Addition(string a, object b) => a + b;
			public static string op_Addition(object a, string b) => a + b;
			public static string op_Addition(string a, string b) => a + b;

			public static object Coerce(object value, Type to) =>
				value == null || to.IsInstanceOfType(value) ? value : Convert.ChangeType(value, to);
		}
	}
}
