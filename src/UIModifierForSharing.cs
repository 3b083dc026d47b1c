/*
 * Rearranges the UI around a sharing screenshot. BeforeScreenshot moves the listed position and
 * size animators to their offscreen values, moves animatorsToShow onscreen and deactivates
 * gameObjectsToHide. AfterScreenShot applies the opposite values, so the two are used as a pair
 * around the capture.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIModifierForSharing : ButtonExtension {
	public UITransitionPositionAnimator[] positionAnimators;
	public UITransitionSizeAnimator[] sizeAnimators;
	public UITransitionPositionAnimator[] animatorsToShow;
	public GameObject[] gameObjectsToHide;

	/// <summary>
	/// Clicks on this button do nothing, and pointer-enter events are ignored as well.
	/// </summary>
	protected override void HandleButtonClick () {
	}

	public void BeforeScreenshot () {
		foreach (UITransitionPositionAnimator animator in positionAnimators) {
			animator . GetComponent <RectTransform> ().anchoredPosition = animator . offscreenPosition;
		}

		foreach (UITransitionSizeAnimator animator in sizeAnimators) {
			animator . GetComponent <RectTransform> ().sizeDelta = animator . offscreenSize;
		}
		
		foreach (UITransitionPositionAnimator animator in animatorsToShow) {
			animator . GetComponent <RectTransform> ().anchoredPosition = animator . onscreenPosition;
		}
		
		foreach (GameObject gameObject in gameObjectsToHide) {
			gameObject . SetActive (false);
		}
	}

	/// <summary>
	/// Applies fixed onscreen and offscreen values rather than saved ones. Any element that was
	/// elsewhere before the screenshot therefore ends up at those values afterwards.
	/// </summary>
	public void AfterScreenShot() {
		foreach (UITransitionPositionAnimator animator in positionAnimators) {
			animator . GetComponent <RectTransform> ().anchoredPosition = animator . onscreenPosition;
		}

		foreach (UITransitionSizeAnimator animator in sizeAnimators) {
			animator . GetComponent <RectTransform> ().sizeDelta = animator . onscreenSize;
		}

		foreach (UITransitionPositionAnimator animator in animatorsToShow) {
			animator . GetComponent <RectTransform> ().anchoredPosition = animator . offscreenPosition;
		}
		
		foreach (GameObject gameObject in gameObjectsToHide) {
			gameObject . SetActive (true);
		}
	}

	public override void OnPointerEnter (PointerEventData eventData){}
}
