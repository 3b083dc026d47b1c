/*
 * Holds the app's version string, which challenge requests send as the version field.
 */
using UnityEngine;

public static class BundleVersion {
	public readonly static string version = "2.2.1";
}
