/*
 * Fills one trophy row. The name and trigger description are always set. When a current player
 * exists, an earned trophy shows its icon text and enables trophyImage; an unearned one shows the
 * text "c".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrophyCell : MonoBehaviour {
	public LocalizedText trophyNameText;
	public LocalizedText trophyTriggerDescriptionText;
	public Text trophyFontImage;
	public Image trophyImage;
	public Image separator;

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

	public void ConfigureForTrophy(Trophy trophy) {
		trophyNameText.localizedText = trophy.name;
		trophyTriggerDescriptionText.localizedText = trophy.triggerDescription;
		// Keeps the configured trophy readable through LastTrophy.
		LastTrophy = trophy;
		// With no current player, the icon text and image are left as they were.
		if(Singleton<ApplicationManager>.Instance.CurrentPlayer != null) {
			HashSet<Trophy> earnedTrophies = Singleton<ApplicationManager>.Instance.CurrentPlayer.TrophySet;
			if(earnedTrophies.Contains(trophy)) {
				trophyFontImage.text = trophy.imageName;
				trophyImage.enabled = true;
			}else {
				trophyFontImage.text = "c";
			}
		}
	}
}
