// Stand-in for the UnityScript runtime library (UnityScript.Lang): the script Array and the parse
// functions that the converted scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;

		public Array(params object[] items) { this.items = new List<object>(items); }

		public int length => items.Count;

		public void Push(object value) => items.Add(value);

		public object Pop()
		{
			var last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public System.Array ToBuiltin(System.Type type)
		{
			var builtin = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) builtin.SetValue(items[i], i);
			return builtin;
		}
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(int value) => value;
		public static int parseInt(float value) => (int)value;
	}
}
