/*
 * On click, builds the share text from textToShare with urlToAppend filled into a {0} placeholder,
 * localizes the confirmation, and passes both with what and uiModifier to the share manager.
 */
using UnityEngine;

public class ShareButton : ButtonExtension
{
	public string textToShare;
	public string urlToAppend;
	public string confirmation;
	public string what;
	public	UIModifierForSharing uiModifier;

	protected override void HandleButtonClick()
	{
		string textWithHashTag = Localization.GetStringWithFormatting(textToShare + " {0}", urlToAppend);
		string localizedConfirm = Localization.GetString(confirmation);
		Singleton<ShareManager>.Instance.ShareScreenWithText(textWithHashTag, localizedConfirm, what, uiModifier);
	}
}
