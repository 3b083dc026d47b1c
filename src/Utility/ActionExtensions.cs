/*
 * Invoke helpers that call a delegate with its arguments only when it is non-null, and do nothing
 * otherwise.
 */
using System;

namespace Utility {

	public static class ActionExtensions {

		public static void InvokeSafe(this Action action) {
			if (action != null) {
				action();
			}
		}
		
		public static void InvokeSafe<T>(this Action<T> action, T param1) {
			if (action != null) {
				action (param1);
			}
		}
		
		public static void InvokeSafe<T1, T2>(this Action<T1, T2> action, T1 param1, T2 param2) {
			if (action != null) {
				action (param1, param2);
			}
		}
	}
}
