/*
 * Copies a Dot list, keeping only the first occurrence of each dot in the original order; equality
 * follows Dot's hashing and Equals.
 */
using System.Collections.Generic;

public static class ListExtensions
{
	public static List<Dot> CopyWithoutDuplicates(this List<Dot> oldList) {
		Dictionary<Dot, Dot> seenDots = new Dictionary<Dot, Dot> ();
		List<Dot> newList = new List<Dot> ();
		foreach (Dot dot in oldList) {
			if(!seenDots.ContainsKey(dot)){
				seenDots.Add(dot, dot);
				newList.Add (dot);
			}
		}
		
		return newList;
	}
}
