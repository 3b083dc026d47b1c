using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// What the editor's inspector does for a scene: makes objects, adds components, sets their fields.
public static class Build
{
    private const float AnimSpeed = 8f; // an animation lasts 1/8 s, four frames

    private static AnimationCurveAsset curve;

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

    // An alternative-position animator also gets the "left" and "right" offscreen positions, one
    // screen width to each side, which OverlaidDialog and LeftRightTransitionPanel ask for.
    public static T Animator<T>(GameObject go, Vector2 onscreen, Vector2 offscreen) where T : UITransitionPositionAnimator
    {
        var a = go.AddComponent<T>();
        a.onscreenPosition = onscreen;
        a.offscreenPosition = offscreen;
        a.appearAnimCurve = a.disapperAnimCurve = a.tapEventAnimCurve = Curve;
        a.appearAnimSpeed = a.disappearAnimSpeed = a.tapEventAnimSpeed = AnimSpeed;
        var alt = a as UITransitionPositionAlternativeAnimator;
        if (alt != null)
            alt.altOffscreenPositions = new[]
            {
                new AltOffscreenPosition { name = "left", pos = onscreen - new Vector2(Screen.width, 0) },
                new AltOffscreenPosition { name = "right", pos = onscreen + new Vector2(Screen.width, 0) },
            };
        return a;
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

    // An inactive scene root holding the canvas, which takes the object named "Camera".
    public static GameObject CanvasRoot(string name)
    {
        var root = Root(name);
        root.AddComponent<Canvas>();
        root.AddComponent<AddMainCameraToCanvas>();
        return root;
    }
}
