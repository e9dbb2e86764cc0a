/*
 * A Dropdown that also carries an array of locale keys, null by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LanguageDropdown : Dropdown
{
    public string[] localeKeys = null;
}
