// Stand-in for the UnityScript/Boo runtime: UnityScript's dynamic Array (elements typed dynamic, as the callers use them).
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		private readonly List<object> items = new List<object>();

		public Array()
		{
		}

		// The elements of the collection become the elements of the Array.
		public Array(IEnumerable collection)
		{
			foreach (object item in collection) items.Add(item);
		}

		public int length
		{
			get { return items.Count; }
		}

		public int Count
		{
			get { return items.Count; }
		}

		// Setting at or past the end grows the Array (with nulls up to the index).
		public dynamic this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void push(object value)
		{
			items.Add(value);
		}

		public void Push(object value)
		{
			items.Add(value);
		}

		public void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public bool Contains(object value)
		{
			return items.Contains(value);
		}

		// As UnityScript's: the elements joined by commas.
		public override string ToString()
		{
			return string.Join(",", items);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
