/*
 * Calls the static transferPlayer method on an Android Java plugin class through Unity's Java
 * bridge.
 */
using UnityEngine;


public class AndroidTransferPlayer {
	public static void TransferPlayer () {
		var pluginClass = new AndroidJavaClass("com.renvenix.androiddatatransfer.Bridge");
		pluginClass.CallStatic("transferPlayer");
	}
}
