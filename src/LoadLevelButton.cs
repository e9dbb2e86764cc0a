/*
 * Button that runs its level on click. The child Text shows the level name only while it still
 * reads Button, and the button is disabled when GameDataManager reports the level unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelButton : MonoBehaviour {

	Button button;
	public Level level = Level.Tar;

	void Awake()
	{
		button = GetComponent<Button>();
	}

	void Start()
	{
		Text text = transform.Find("Text").GetComponent<Text>();
		if(text.text == "Button")
		{
		text.text = level.ToString();
		}

		button.onClick.AddListener(() => 
        {
            LevelManager.Instance.RunLevel(level); 
        });

		if(!GameDataManager.Available(level))
		{
            button.interactable = false;
		}
	}
}
