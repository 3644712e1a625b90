// UnityScript.Lang stand-in: the dynamic array and parseFloat that the scripts call. Not the
// UnityScript runtime.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public int Push(object value) { items.Add(value); return items.Count; }
	}

	public static class UnityBuiltins
	{
		// Reads a number the way UnityScript's parseFloat does: NaN when there is none.
		public static float parseFloat(string value) =>
			float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN;
	}
}
