/*
 * Appends log text to one on-screen Text through static methods that use the most recently
 * awakened instance.
 */
using UnityEngine;
using UnityEngine.UI;


public class UILogger : MonoBehaviour
{

    public Text text;

    static UILogger instance;

    void Awake()
    {
        instance = this;
    }

	public static void Log(string message)
    {
        instance.text.text += "\n" + message;
    }

    public static void LogFormat(string format, params object[] data)
    {
        // Unlike Log, no newline is added before the formatted text.
        instance.text.text += string.Format(format, data);
    }
}
