using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    public string key;

    Text text;

    private const string LOCALIZATION_PREFIX = "ui/{0}";

    public bool mobilePlatformDependent;

    void Start()
    {
        LocalizationManager.onLocaleChanged += UpdateText;
        UpdateText();
    }

    public void UpdateText()
    {
        string value = string.Empty;
        if (mobilePlatformDependent)
        {
            string androidPostfix = string.Empty;
#if UNITY_ANDROID
            androidPostfix = "_ANDROID";
#endif
            value = LocalizationManager.Localized(string.Format(LOCALIZATION_PREFIX, key) + androidPostfix);
        }
        else
        {
            value = LocalizationManager.Localized(string.Format(LOCALIZATION_PREFIX, key));
        }
        if (!string.IsNullOrEmpty(value))
        {
            if(text == null)
            {
                text = GetComponent<Text>();
            }
            text.text = value;
        }

    }

    protected void OnDestroy()
    {
        LocalizationManager.onLocaleChanged -= UpdateText;
    }
}
