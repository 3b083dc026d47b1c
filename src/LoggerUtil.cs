/*
 * Writes a message to Unity's console log, unchanged.
 */
using UnityEngine;

public static class LoggerUtil
{
	public static void BellavexLog(string message)
	{
		Debug.Log(message);
	}
}
