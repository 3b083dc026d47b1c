using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// What the editor's inspector does for a scene: makes objects, adds components, sets their fields.
public static class Build
{
    // Canvas positions are in units of a canvas 640 wide, whatever the screen's pixels.
    public const float CanvasWidth = 640;
    public static float CanvasHeight { get { return CanvasWidth * Screen.height / Screen.width; } }

    private const float AnimSpeed = 8f; // an animation lasts 1/8 s, four frames

    private static AnimationCurveAsset curve;

    public static readonly PurchaseType[] Bundles = { PurchaseType.SmallDotBundle, PurchaseType.MediumDotBundle, PurchaseType.LargeDotBundle };

    // One shared linear curve asset; made again after EngineHost.Reset has destroyed it.
    public static AnimationCurveAsset Curve
    {
        get
        {
            if (curve == null)
            {
                curve = ScriptableObject.CreateInstance<AnimationCurveAsset>();
                curve.curve = AnimationCurve.Linear(0, 0, 1, 1);
            }
            return curve;
        }
    }

    public static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.AddComponent<RectTransform>();
        return go;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    public static Text Text(GameObject parent, string name, string text)
    {
        var t = Child(parent, name).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static LocalizedText Label(GameObject parent, string name, string text)
    {
        var t = Child(parent, name).AddComponent<LocalizedText>();
        t.text = text;
        return t;
    }

    public static Image Image(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Image>();
    }

    public static Button Button(GameObject parent, string name, UnityAction onClick = null, string label = null)
    {
        var go = Child(parent, name);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        if (label != null)
            Label(go, name + " Label", label);
        return button;
    }

    // A button that clicks (ButtonSounds), on pointer enter or, for back and close buttons, on click.
    public static Button SoundButton(GameObject parent, string name, UnityAction onClick, string label, bool soundOnEnter = true)
    {
        var button = Button(parent, name, onClick, label);
        Add<ButtonSounds>(button.gameObject).PlayEffectOnEnter = soundOnEnter;
        return button;
    }

    // The curves and speeds of an animator.
    public static T Animate<T>(GameObject go) where T : UITransitionAnimator
    {
        var a = go.AddComponent<T>();
        a.appearAnimCurve = a.disapperAnimCurve = a.tapEventAnimCurve = Curve;
        a.appearAnimSpeed = a.disappearAnimSpeed = a.tapEventAnimSpeed = AnimSpeed;
        return a;
    }

    // An alternative-position animator also gets the "left" and "right" offscreen positions, one
    // screen width to each side, which OverlaidDialog and LeftRightTransitionPanel ask for.
    public static T Animator<T>(GameObject go, Vector2 onscreen, Vector2 offscreen) where T : UITransitionPositionAnimator
    {
        var a = Animate<T>(go);
        a.onscreenPosition = onscreen;
        a.offscreenPosition = offscreen;
        var alt = a as UITransitionPositionAlternativeAnimator;
        if (alt != null)
            alt.altOffscreenPositions = new[]
            {
                new AltOffscreenPosition { name = "left", pos = onscreen - new Vector2(CanvasWidth, 0) },
                new AltOffscreenPosition { name = "right", pos = onscreen + new Vector2(CanvasWidth, 0) },
            };
        return a;
    }

    // A position animator that starts onscreen, with the object already there.
    public static UITransitionPositionAnimator OnscreenAnimator(GameObject go, Vector2 onscreen, Vector2 offscreen)
    {
        var animator = Animator<UITransitionPositionAnimator>(go, onscreen, offscreen);
        animator.startsOnscreen = true;
        go.GetComponent<RectTransform>().anchoredPosition = onscreen;
        return animator;
    }

    // A child TransitionPanel that slides between the centre and offscreen.
    public static T Panel<T>(GameObject parent, string name, Vector2 offscreen) where T : TransitionPanel
    {
        var go = Child(parent, name);
        var panel = go.AddComponent<T>();
        panel.transitionAnimatorGroup = new UITransitionAnimatorGroup
        {
            transitionAnimators = new UITransitionAnimator[] { Animator<UITransitionPositionAnimator>(go, Vector2.zero, offscreen) },
        };
        return panel;
    }

    // A swipe from the left edge slides the panel away and clicks its back button (while allowed).
    public static UISwipeToClose SwipeToClose(TransitionPanel panel, Button back, bool allow = true)
    {
        var swipe = Add<UISwipeToClose>(panel.gameObject);
        swipe.swipeableItems = panel.transitionAnimatorGroup.transitionAnimators;
        swipe.backButton = back;
        swipe.allowSwipeToClose = allow;
        return swipe;
    }

    // An overlaid dialog panel with its overlay and its own swipe-to-close, off until shown.
    public static T DialogPanel<T>(GameObject parent, string name) where T : OverlaidDialogPanel
    {
        var go = Child(parent, name);
        var panel = Add<T>(go);
        panel.overlayImage = Image(go, name + " Overlay");
        panel.swipeToClose = Add<UISwipeToClose>(go);
        panel.swipeToClose.allowSwipeToClose = false;
        return panel;
    }

    // A dialog with a text (when given) and its exit button.
    public static OverlaidDialog Dialog(GameObject parent, string name, string text, string exitName, UnityAction exit, string exitLabel = "Close")
    {
        var go = Child(parent, name);
        Animator<UITransitionPositionAlternativeAnimator>(go, Vector2.zero, new Vector2(CanvasWidth, 0));
        var dialog = Add<OverlaidDialog>(go);
        if (text != null)
            Label(go, name + " Text", text);
        dialog.exitButton = SoundButton(go, exitName, exit, exitLabel, false);
        return dialog;
    }

    // A product panel "NAME Purchase Panel": [0] loading, [1] the offer (its buttons go on the
    // returned dialog), [2] the error with its title and explanation.
    public static PurchasePanel ProductPanel(GameObject parent, string name, string offerText, out OverlaidDialog offer)
    {
        var panel = DialogPanel<PurchasePanel>(parent, name + " Purchase Panel");
        var p = panel.gameObject;
        var loading = Dialog(p, name + " Loading Dialog", "Loading...", name + " Loading Close Button", panel.Hide);
        offer = Dialog(p, name + " Offer Dialog", offerText, name + " Offer Close Button", panel.Hide);
        var error = Dialog(p, name + " Error Dialog", null, name + " Error Close Button", panel.Hide);
        panel.errorTitle = Label(error.gameObject, name + " Error Title", "");
        panel.errorExplanationText = Label(error.gameObject, name + " Error Explanation", "");
        panel.dialogs = new[] { loading, offer, error };
        return panel;
    }

    // A purchase on a button object, its price (or "Purchased" once owned) in the label PRICENAME.
    public static T Purchase<T>(GameObject button, PurchaseType type, string priceName) where T : PurchaseButton
    {
        var buy = Add<T>(button);
        buy.purchaseType = type;
        buy.priceText = Label(button, priceName, "");
        buy.PurchasedLabel = "Purchased";
        buy.visibleBeforePurchase = buy.visibleAfterPurchase = new GameObject[0];
        return buy;
    }

    // The dot bundle store: its offer lists the three bundles with their sizes and prices.
    public static PurchasePanel DotBundlePanel(GameObject parent)
    {
        OverlaidDialog offer;
        var store = ProductPanel(parent, "Dot Bundle", "Get more dots.", out offer);
        string[] names = { "Small", "Medium", "Large" };
        store.purchaseButtons = new PurchaseButton[Bundles.Length];
        for (int i = 0; i < Bundles.Length; i++)
        {
            string name = names[i] + " Dot Bundle";
            var bundle = store.purchaseButtons[i] = Purchase<PurchaseButton>(SoundButton(offer.gameObject, name + " Button", null, null).gameObject, Bundles[i], name + " Price");
            Add<DotsBundleLabel>(Label(bundle.gameObject, name + " Label", "").gameObject).purchaseType = Bundles[i];
        }
        return store;
    }

    // Restoring purchases: [0] restoring, [1] success, [2] the error with its explanation.
    public static RestorationPanel RestorationPanel(GameObject parent)
    {
        var restoration = DialogPanel<RestorationPanel>(parent, "Restoration Panel");
        var r = restoration.gameObject;
        restoration.dialogs = new[]
        {
            Dialog(r, "Restoring Dialog", "Restoring purchases...", "Restoring Close Button", restoration.Hide),
            Dialog(r, "Restore Success Dialog", "Your purchases were restored.", "Restore Success Button", restoration.HideAfterSuccess, "Continue"),
            Dialog(r, "Restore Error Dialog", "Unable to Reach Store", "Restore Error Close Button", restoration.Hide),
        };
        restoration.errorExplanationText = Label(restoration.dialogs[2].gameObject, "Restore Error Explanation", "Please check your connection and try again.");
        return restoration;
    }

    // An inactive scene root holding the canvas, which takes the object named "Camera".
    public static GameObject CanvasRoot(string name)
    {
        var root = Root(name);
        root.AddComponent<Canvas>();
        root.AddComponent<AddMainCameraToCanvas>();
        return root;
    }
}
