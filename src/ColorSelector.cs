/*
 * A palette swatch that writes its own Image colour into the selected CustomColorObject when
 * pressed, or when entered with the left button held, and then plays a click sound. If the slot
 * accepts the colour, the dot marker moves to this swatch. Awake hooks the handlers onto the
 * MouseInputReceiver on the same object, which must be present.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSelector : MonoBehaviour {

    protected MouseInputReceiver cachedReceiver;
    public Sprite dotSprite;

    public void Awake()
    {
        cachedReceiver = GetComponent<MouseInputReceiver>();
        cachedReceiver.MouseDown += new MouseInputReceiver.MouseEventHandler(HandleMouseDown);
        cachedReceiver.MouseEnter += new MouseInputReceiver.MouseEventHandler(HandleMouseEnter);
    }

    public void Start()
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
    }

    private void HandleMouseDown(MouseInputReceiver receiver)
    {
        UpdateColor();
        Singleton<AudioManager>.Instance.PlaySound("Button Click");
    }

    private void HandleMouseEnter(MouseInputReceiver receiver)
    {
        // Entering a swatch only counts while the left button is held, so hovering alone changes
        // nothing.
        if (Input.GetMouseButton(0) == false) return;
        UpdateColor();
        Singleton<AudioManager>.Instance.PlaySound("Button Click");
    }

    public void UpdateColor()
    {
        foreach(CustomColorObject obj in FindObjectsOfType<CustomColorObject>())
        {
            if(obj.isSelected == true)
            {
                obj.SetColor = GetComponent<Image>().color;
                // The slot refuses a colour that another slot holds.
                if (obj.GetComponent<Image>().color != GetComponent<Image>().color) return;
            }
            
        }
        // Reached only when the selected slot accepted the colour or no slot is selected; the
        // markers on every selector in the scene are cleared so only this swatch shows the dot.
        foreach(ColorSelector col in FindObjectsOfType<ColorSelector>())
        {
            col.GetComponent<Image>().sprite = null;
        }
        GetComponent<Image>().sprite = dotSprite;
    }
}
