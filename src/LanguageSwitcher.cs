/*
 * Binds a toggle to one locale: the toggle starts on when that locale is current, and selecting it
 * switches the locale and saves the game data.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class LanguageSwitcher : MonoBehaviour
{
	public string locale;

	private Toggle toggle;

	void Awake()
	{
		toggle = GetComponent<Toggle>();
	}

	void Start()
	{
		if(locale == LocalizationManager.Locale())
		{
			// This is set before the listener is added, so it triggers no locale change or save.
			toggle.isOn = true;
		}

		toggle.onValueChanged.AddListener((bool selected)=> {
			if(selected)
			{
				LocalizationManager.ChangeLocale(locale);
				GameDataManager.Instance.Save();
			}
		});
	}
}
