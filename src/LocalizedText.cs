/*
 * A Text component whose string passes through Localization at runtime. At play start the
 * serialized text is kept and replaced by its translation; outside play mode the kept original is
 * written back.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : Text
{
    private string originalText;

    public string localizedText
    {
        get
        {
            return text;
        }
        set
        {
            // Strings that parse as whole numbers are shown as they are. Anything else is looked
            // up, and escaped "\n" sequences in the result become real line breaks.
            int number = 0;
            bool isInt = int.TryParse(value, out number);

            if (!isInt)
            {
                string locText = Localization.GetString(value);
                locText = locText.Replace("\\n", "\n");
                text = locText;
            }
            else
            {
                text = value;
            }
        }
    }

    public void SetFormatedLocalizedText(string source, string format)
    {
        text = Localization.GetStringWithFormatting(source, format);
    }

    protected override void Awake()
    {
        base.Awake();

        if (Application.isPlaying)
        {
            if (text != null)
            {
                originalText = text;
                localizedText = text; // Make use of the setter instead of overriding the serialized text property.
            }
        }
        else
        {
            if (originalText != null)
            {
                text = originalText;
            }
        }
    }
}
