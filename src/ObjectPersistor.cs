/*
 * Keeps its game object alive across scene loads from Awake onward.
 */
using UnityEngine;

public class ObjectPersistor : MonoBehaviour
{
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
