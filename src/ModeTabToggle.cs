/*
 * Redraws a mode tab: when on, symbol and border take the settings text colour; when off, both use
 * offColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeTabToggle : CustomToggle
{
	public	Color offColor;
	public	Image symbol;
	public	Image border;
	
	protected override void UpdateAppearance()
	{
		if (IsOn)
		{
			var onColor				= Singleton<SettingsManager>.Instance.TextColor;
			symbol.color			= onColor;
			border.color			= onColor;
		}
		else
		{
			symbol.color			= offColor;
			border.color			= offColor;
		}
	}
}
