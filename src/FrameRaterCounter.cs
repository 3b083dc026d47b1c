using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Text))]
public class FrameRaterCounter : MonoBehaviour {
	private float updateRate = 4.0f;
	private float frameCount;
	private float deltaTime;
	private float fps;
	private Text text;
	
	void Awake () {
		text = GetComponent<Text>();
	}
	
	void Update () {
		frameCount++;
		deltaTime += Time.deltaTime;
		// Refreshes four times a second, counting frames and time afresh after each refresh.
		if (deltaTime > 1.0f / updateRate) {
			fps = frameCount / deltaTime;
			text.text = fps.ToString();
			frameCount = 0.0f;
			deltaTime = 0.0f;
		}
	}
}
