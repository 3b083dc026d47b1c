/*
 * Fills one row of the challenges list from a challenge JSON object, and opens that challenge when
 * asked. ConfigureForChallenge reads the opponent's name and avatar, the status and the limiter,
 * and passes status and limiter through the lookup methods below. It keeps the object so that
 * OpenChallenge can hand it to the panel named "Trophies Panel".
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeCell : MonoBehaviour {
	public LocalizedText statusText;
	public LocalizedText nameText;
	public Text gameModeIcon;
	public Image separator;
	public Image ring;
	public TransitionPanel transitionPanel;
	public ImageDownloader imageDownloader;

	private JSONClass challengeObject;

	public bool SeparatorEnabled {
		get {
			return separator.enabled;
		}
		set {
			separator.enabled = value;
		}
	}

	public Trophy LastTrophy { get; private set; }

	private void Awake() {
	}

	/// <summary>
	/// An unknown or missing status key gives an empty string, which blanks the status label.
	/// </summary>
	public string GetStatusString(string key) {
		switch(key){
		case "won":
			return "You Won";
		case "lost":
			return "They Won";
		case "tie":
			return "You Tied";
		case "waiting":
			return "Their Turn";
		case "your turn":
			return "Your Turn";
		default:
			return "";
		}
	}

	/// <summary>
	/// Won and tie share the teal theme colour and lost uses salmon. Every other status, including
	/// unknown ones, uses the secondary text colour.
	/// </summary>
	public Color GetRingColor(string key) {
		switch(key){
		case "won":
			return Singleton<SettingsManager>.Instance.CurrentTheme.tealColor;
		case "lost":
			return Singleton<SettingsManager>.Instance.CurrentTheme.salmonColor;
		case "tie":
			return Singleton<SettingsManager>.Instance.CurrentTheme.tealColor;
		case "waiting":
			return Singleton<SettingsManager>.Instance.CurrentTheme.secondaryTextColor;
		case "your turn":
			return Singleton<SettingsManager>.Instance.CurrentTheme.secondaryTextColor;
		default:
			return Singleton<SettingsManager>.Instance.CurrentTheme.secondaryTextColor;
		}
	}

	public string GetModeString(string key){
		switch(key){
		case "timed":
			return "M";
		case "moves":
			return "N";
		default:
			return "";
		}
	}

	public void ConfigureForChallenge(JSONClass challenge) {
		challengeObject = challenge;
		// The name shown is the other player's: the recipient's name if the sender is me,
		// otherwise the sender's name.
		nameText.text = challenge["sent_by"]["is_me"].AsBool ? challenge["sent_to"]["name"] : challenge["sent_by"]["name"];
		statusText.text = GetStatusString(challenge["status"]);
		gameModeIcon.text = GetModeString(challenge["limiter"]);
		// Shows the sender's image when the recipient is me, otherwise the recipient's image.
		imageDownloader.DownloadImage(challenge["sent_to"]["is_me"].AsBool ? challenge["sent_by"]["image_large"] : challenge["sent_to"]["image_large"]);
		ring.color = GetRingColor(challenge["status"]);
	}

	public void OpenChallenge() {
		GameObject.Find("Trophies Panel").GetComponent<TransitionPanel>().OpenChallenge(challengeObject);
	}
}
