/*
 * Assigns the object named "Camera" as this canvas's world camera when the scene starts.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class AddMainCameraToCanvas : MonoBehaviour {
	void Start () {
		gameObject.GetComponent<Canvas>().worldCamera = GameObject.Find("Camera").camera;
	}
}
