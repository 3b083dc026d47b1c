using System.IO;
using Share;
using UnityEngine;

/// <summary>
/// Shares a capture of the screen, laid out for sharing, with a text through the system share
/// sheet.
/// </summary>
public class ShareManager : Singleton<ShareManager>
{
	private const string ScreenshotFileName = "share.png";

	public void ShareScreenWithText(string text, string confirmation, string what, UIModifierForSharing modifier)
	{
		modifier.BeforeScreenshot();
		Application.CaptureScreenshot(ScreenshotFileName);
		modifier.AfterScreenShot();

		ShareSheet.Share(text, confirmation, what, Path.Combine(Application.persistentDataPath, ScreenshotFileName));
	}
}
