// Stand-in for the UnityScript and Boo runtimes (no package of them is served): the members src/ calls.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable array of objects.</summary>
	public class Array
	{
		readonly List<object> items;
		public Array() { items = new List<object>(); }
		/// <summary>n empty slots.</summary>
		public Array(int n) { items = new List<object>(new object[n]); }
		public Array(object[] items) { this.items = new List<object>(items); }
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Push(object value) => items.Add(value);
		public void RemoveAt(int index) => items.RemoveAt(index);
		public void Clear() => items.Clear();
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Converts a value to the type asked for.</summary>
		public static object Coerce(object value, Type toType) =>
			toType == typeof(string) ? value?.ToString() : Convert.ChangeType(value, toType);
	}
}
