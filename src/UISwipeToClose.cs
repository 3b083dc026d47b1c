/*
 * Lets the user close a screen by dragging from the left edge. A held press that begins within 5%
 * of the screen width from the left, and below the top 140 pixels, starts a swipe. While held, the
 * swipe disables every ScrollRect and slides the chosen animators with the finger. On release, the
 * items either animate offscreen and trigger the back button or spring back, and the scroll rects
 * are re-enabled. Non-empty secondarySwipeableItems take precedence over swipeableItems and are
 * emptied after one close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class UISwipeToClose : MonoBehaviour {
	/// <summary>
	/// The release must be more than 30 pixels to the right of the start point to close the screen.
	/// </summary>
	private const int DID_SWIPE_MOVE_FAR_ENOUGH_TO_CLOSE = 30;
	/// <summary>
	/// Items follow the finger only while it is less than 4 pixels left of the start point.
	/// Dragging further back stops updating them.
	/// </summary>
	const int IS_SWIPE_TOO_FAR_LEFT_THRESHOLD = -4;
	
	public UITransitionAnimator[] swipeableItems;
	public UITransitionAnimator[] secondarySwipeableItems;
	public Button backButton;
	public bool allowSwipeToClose = true;
	public bool hideBackButtonOnClose = true;

	bool isSwipingBack;
	float startSwipeXPosition;
	float leftEdgeThreshold;
	
	void Start () {
		leftEdgeThreshold = Screen.width * 0.05f;
	}

	void InvokeBackButton () {
		if (backButton.GetComponent <ButtonSounds> () != null) {
			backButton . GetComponent <ButtonSounds> () . PlayEffectOnEnter = true;
		}
		backButton.onClick.Invoke();
	}

	// Update is called once per frame
	void Update () {
		if(allowSwipeToClose) {
			if(Input.GetMouseButton(0) && ((Input.mousePosition.x < leftEdgeThreshold && Input.mousePosition.y < Screen.height - 140) || isSwipingBack)) {
				if(!isSwipingBack) {
					startSwipeXPosition = Input.mousePosition.x;
				}
				isSwipingBack = true;
				ScrollRect[] scrollRects = FindObjectsOfType<ScrollRect> ();
				foreach (ScrollRect scrollRect in scrollRects) {
					scrollRect . enabled = false;
				}
				UITransitionAnimator[] animatorsToSlide = secondarySwipeableItems != null && secondarySwipeableItems.Length > 0 ? secondarySwipeableItems : swipeableItems;
				foreach(UITransitionAnimator animator in animatorsToSlide) {
					if(Input.mousePosition.x - startSwipeXPosition > IS_SWIPE_TOO_FAR_LEFT_THRESHOLD) {
						Vector2 newPosition = animator.transform.position;
						// Scales pixel distance for a 320-wide screen. On a 640-pixel screen, a
						// 100-pixel drag moves the items 100 × 0.022 × 0.5 = 1.1.
						newPosition.x = 0 + (Input.mousePosition.x - startSwipeXPosition) * (0.022f * (320f / Screen.width));
						animator.transform.position = newPosition;
					}
				}
			}else if(isSwipingBack) {
				if(backButton != null &&  Input.mousePosition.x - startSwipeXPosition > DID_SWIPE_MOVE_FAR_ENOUGH_TO_CLOSE) {
					UITransitionAnimator[] animatorsToSlide = secondarySwipeableItems != null && secondarySwipeableItems.Length > 0 ? secondarySwipeableItems : swipeableItems;
					foreach(UITransitionAnimator animator in animatorsToSlide) {
						animator.OverrideToOffscreen();
						if(animatorsToSlide[0] == animator) {
							// The back button is invoked once per close, from the first animator.
							// It runs at once when secondary items are used, otherwise after 0.25
							// seconds.
							Invoke("InvokeBackButton", secondarySwipeableItems != null && secondarySwipeableItems.Length > 0 ? 0 : 0.25f);
						}
						System.Action animatorHideBackButton = delegate(){
							if(hideBackButtonOnClose && backButton . GetComponent<UITransitionPositionAnimator>() != null) {
								backButton . GetComponent<UITransitionPositionAnimator>().DisappearImmediately();
							}
							animator . DisappearImmediately();
						};
						animator . AnimateToPosition(new Vector2 (Screen.width * 0.035f,0),0, animatorHideBackButton);
					}
					secondarySwipeableItems = new UITransitionAnimator[0];
				}else {
					UITransitionAnimator[] animatorsToSlide = secondarySwipeableItems != null && secondarySwipeableItems.Length > 0 ? secondarySwipeableItems : swipeableItems;
					foreach(UITransitionAnimator animator in animatorsToSlide) {
						animator.AnimateToPosition(new Vector2(0,0),0, null);
					}
				}
				isSwipingBack = false;
				ScrollRect[] scrollRects = FindObjectsOfType<ScrollRect> ();
				foreach (ScrollRect scrollRect in scrollRects) {
					scrollRect . enabled = true;
				}
			}
		}
	
	}
}
