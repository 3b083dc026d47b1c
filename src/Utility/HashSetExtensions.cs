using System.Collections.Generic;


namespace Utility {
	public static class HashSetExtensions {
		/// <summary>
		/// Builds a HashSet from a list; duplicates collapse under the default equality comparer.
		/// </summary>
		public static HashSet<T> HashSetFromList<T> (IList<T> list) {
			HashSet<T> hashSet = new HashSet<T>();
			foreach (T element in list) {
				hashSet.Add(element);
			}
			return hashSet;
		}
	}
}
