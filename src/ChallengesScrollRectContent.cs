/*
 * Loads the current player's challenges from a web service and builds one ChallengeCell per entry
 * under parent. Start hides the list, shows the player's stored avatar and schedules
 * AddChallengeCells a quarter second later. AddChallengeCells posts the player's identity fields
 * and starts WaitForRequest. WaitForRequest parses the reply, updates the avatar URL, instantiates
 * the cells and animates the list back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class ChallengesScrollRectContent : MonoBehaviour {
	const string baseURL = "https://api.game-service.example/challenges/v1/getChallenges.json";

	public RectTransform parent;
	public GameObject prefab;
	public ImageDownloader currentPlayerAvatarImageDownloader;
	public UITransitionPositionAlternativeAnimator scrollRectTransitionAnimator;

	private void Start() {
		currentPlayerAvatarImageDownloader.DownloadImage(Singleton<ApplicationManager>.Instance.CurrentPlayer.Avatar());
		scrollRectTransitionAnimator.AnimateDisappear(0.0f, null);
		Invoke("AddChallengeCells", 0.25f);
	}

	private void AddChallengeCells() {
		WWWForm form = new WWWForm();
		form.AddField("udid", Singleton<ApplicationManager>.Instance.CurrentPlayer.GetUniqueIdentifier());
		// The nickname field is sent only when the nickname is non-empty.
		if(Singleton<ApplicationManager>.Instance.CurrentPlayer.nickname.Length > 0) {
			form.AddField("nickname",  Singleton<ApplicationManager>.Instance.CurrentPlayer.nickname);
		}
		form.AddField("avatar", Singleton<ApplicationManager>.Instance.CurrentPlayer.Avatar());
		form.AddField("device_token", "");
		form.AddField("version", BundleVersion.version);
		WWW www = new WWW(baseURL, form);
		StartCoroutine(WaitForRequest(www));
	}

	IEnumerator WaitForRequest(WWW www) {
		yield return www;

		// check for errors
		if (www.error == null) {
			JSONClass rootNode = (JSONClass)JSON.Parse(www.text);
			// The reply's avatar is downloaded only when the player had no stored avatar, since
			// Start already requested the stored one.
			if(Singleton<ApplicationManager>.Instance.CurrentPlayer.Avatar().Length == 0) {
				currentPlayerAvatarImageDownloader.DownloadImage(rootNode["currentPlayer"]["image_large"]);
			}
			Singleton<ApplicationManager>.Instance.CurrentPlayer.avatarURL = rootNode["currentPlayer"]["image_large"];
			foreach(JSONClass challenge in rootNode["challenges"].AsArray) {
				GameObject cellObject = Instantiate(prefab) as GameObject;
				RectTransform cellTransform = cellObject.GetComponent<RectTransform>();
				cellTransform.SetParent(parent, false);
				ChallengeCell cell = cellObject.GetComponent<ChallengeCell>();
				cell.ConfigureForChallenge(challenge);
			}
			scrollRectTransitionAnimator.AnimateAppear(0.0f, null);
		} else {
			// On a request error no cells are built, and the list stays hidden as Start left it.
			Debug.LogWarning("WWW Error: " + www.error);
		}
	}
}
