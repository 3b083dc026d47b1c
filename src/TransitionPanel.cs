using System;
using SimpleJSON;

/// <summary>
/// A panel that slides its animators on and off as a group, and leaves for another screen by
/// animating away first and then asking ApplicationManager to load it.
/// </summary>
public class TransitionPanel : Panel
{
	public UITransitionAnimatorGroup transitionAnimatorGroup = new UITransitionAnimatorGroup { transitionAnimators = new UITransitionAnimator[0] };

	/// <summary>
	/// A screen's own panel appears when the screen starts; a panel that waits to be called up
	/// (pause, stats, a purchase view) has this off.
	/// </summary>
	public bool appearOnStart = true;

	protected virtual void Start()
	{
		if (appearOnStart)
			AnimatePanelAppear();
	}

	#region Transitions

	public void AnimatePanelAppear()
	{
		AnimatePanelAppear(null);
	}

	public virtual void AnimatePanelAppear(Action completion)
	{
		transitionAnimatorGroup.AnimateAppear(0, completion);
	}

	public void AnimatePanelDisappear()
	{
		AnimatePanelDisappear(null);
	}

	public virtual void AnimatePanelDisappear(Action completion)
	{
		transitionAnimatorGroup.AnimateDisappear(0, completion);
	}

	public void PanelAppearImmediately()
	{
		transitionAnimatorGroup.AppearImmediately();
	}

	public void PanelDisappearImmediately()
	{
		transitionAnimatorGroup.DisappearImmediately();
	}

	#endregion

	#region Navigation

	public virtual void OpenSettings()
	{
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadSettings);
	}

	public virtual void OpenThemes()
	{
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadThemes);
	}

	public void OpenChallenges()
	{
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadTrophies);
	}

	public void OpenMainMenu()
	{
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadMainMenu);
	}

	public void OpenCustomize()
	{
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadCustomize);
	}

	public void OpenStore()
	{
		AnimatePanelDisappear(Singleton<ApplicationManager>.Instance.LoadStore);
	}

	/// <summary>
	/// Keeps the challenge as the current one and opens the game in its mode: a "timed" limiter
	/// plays Timed, any other Moves.
	/// </summary>
	public void OpenChallenge(JSONClass challenge)
	{
		Singleton<ApplicationManager>.Instance.CurrentChallengeObject = challenge;
		GameMode mode = challenge["limiter"].Value == "timed" ? GameMode.Timed : GameMode.Moves;
		AnimatePanelDisappear(() => Singleton<ApplicationManager>.Instance.LoadGame(mode));
	}

	#endregion
}
