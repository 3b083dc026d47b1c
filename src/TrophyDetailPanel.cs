/*
 * Shows a trophy's details: name, description, dot bonus and an icon copied from the given text.
 * The background image is enabled only when the current player has earned the trophy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrophyDetailPanel : Panel {
	public LocalizedText trophyNameText;
	public Image trophyImage;
	public Image trophyImageBackground;
	public Text trophyTextIcon;
	public LocalizedText trophyTriggerDescriptionText;
	public LocalizedText dotBonusText;

	/// <summary>
	/// This empty override replaces Panel's Awake, so the base body does not run for this panel.
	/// </summary>
	protected override void Awake () {
	}

	public void ConfigureForTrophy(Trophy trophy, Text trophyText) {
		trophyNameText.localizedText = trophy.name;
		trophyTextIcon.text = trophyText.text;
		trophyTriggerDescriptionText.localizedText = trophy.triggerDescription;
		dotBonusText.text = Localization.GetStringWithFormatting ("+{0} dot bonus", trophy.dotBonus.ToString ());
		if(Singleton<ApplicationManager>.Instance.CurrentPlayer != null) {
			HashSet<Trophy> earnedTrophies = Singleton<ApplicationManager>.Instance.CurrentPlayer.TrophySet;
			trophyImageBackground.enabled = earnedTrophies.Contains(trophy);
		}
	}
}
