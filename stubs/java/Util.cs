// Stand-in for the porting framework's Java layer, java.util: Vector (Java semantics) and the JTool array helper.
using System;
using System.Collections.Generic;

namespace java.util {
	public class Vector {
		readonly List<object> list_ = new List<object>();
		public int Size() { return list_.Count; }
		public void AddElement(object o) { list_.Add(o); }
		public object ElementAt(int i) { return list_[i]; }
		public object FirstElement() { return list_[0]; }
		public void SetElementAt(object o, int i) { list_[i] = o; }
		public void InsertElementAt(object o, int i) { list_.Insert(i, o); }
		public void RemoveElementAt(int i) { list_.RemoveAt(i); }
		public bool RemoveElement(object o) { return list_.Remove(o); }
		public void RemoveAllElements() { list_.Clear(); }
		public int IndexOf(object o) { return list_.IndexOf(o); }
	}

	public static class JTool {
		// Java's new T[d0][d1]...: a jagged array, inner levels built for as many dims as given.
		public static T MakeArray<T>(params int[] dims) { return (T)(object)Make(typeof(T), dims, 0); }

		static Array Make(Type t, int[] dims, int d) {
			Type e = t.GetElementType();
			Array a = Array.CreateInstance(e, dims[d]);
			if (d + 1 < dims.Length && e.IsArray) {
				for (int i = 0; i < dims[d]; i++) a.SetValue(Make(e, dims, d + 1), i);
			}
			return a;
		}
	}
}
