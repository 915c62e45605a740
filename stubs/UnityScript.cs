// Stand-in for the UnityScript language library (UnityScript.Lang.Extensions) that decompiled
// UnityScript classes call; no package serves it.
using System;

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a) => a.Length;
	}
}
