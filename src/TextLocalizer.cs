/*
 * Treats a Text's starting contents as a translation key, replaces them with the translation, and
 * does this again whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextLocalizer : MonoBehaviour
{
    private Text textLabel;
    private string key;
	
    private void Awake()
    {
        textLabel = GetComponent<Text>();
        key = textLabel.text;

        Localize();
        Localisation.LanguageChanged += Localize;
    }

    private void OnDestroy()
    {
        Localisation.LanguageChanged -= Localize;
    }

    private void Localize()
    {
        textLabel.text = Localisation.Translate(key);
    }

    public void UpdateText()
    {
        // Call after writing a new key into the label; otherwise the old key would be translated
        // again.
        key = textLabel.text;
        Localize();
    }
}
