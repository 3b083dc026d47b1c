/*
 * Base for UI panels. It caches its RectTransform in Awake and exposes its bottom-left world
 * corner, plus its width and height scaled by local scale. It also holds an outer swipe-to-close
 * controller that overlaid panels lock while they show.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class Panel : MonoBehaviour
{
    public UISwipeToClose swipeToCloseController;
    public Transform backgroundPanel;

    public Vector2 Origin
    {
        get
        {
            Vector3[] corners = new Vector3[4];
            rectTransform.GetWorldCorners(corners);

            return corners[0];
        }
    }

    public float Width
    {
        get
        {
            return rectTransform.rect.width * rectTransform.localScale.x;
        }
    }

    public float Height
    {
        get
        {
            return rectTransform.rect.height * rectTransform.localScale.y;
        }
    }

    protected RectTransform rectTransform;

    protected virtual void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }
}
