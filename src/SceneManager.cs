/*
 * Holds static references to key scene objects and runs the setup sequence that follows each scene
 * load. CollectSceneObjects refreshes the references. The Unity scene API shares this class's
 * name, so it is reached by its full name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public static class SceneManager
{
    public static GameObject viking = null;
    public static VikingControl vikingControl = null;
    public static PlayerInventory inventory = null;
    public static VikingDeath vikingDeath = null;
    public static RopeControl ropeControl = null;
    public static SimpleRopeControl simpleRopeControl = null;
    public static LadderControl ladderControl = null;
    public static VikingSound vikingSound = null;
    public static VikingSpeachSound vikingSpeachSound = null;
    public static GameAgent gameAgent = null;
    public static GameObject mainCamera = null;
    public static Ragnar ragnar = null;
    public static GroundCheck vikingGroundCheck = null;
    public static Archie archie = null;

    public static void CollectSceneObjects()
    {
        // Only mainCamera, vikingControl, viking, gameAgent and Dialogs.script are set here;
        // viking keeps its old value when no VikingControl is found.
        mainCamera = GameObject.Find("GameCamera");
        vikingControl = GameObject.FindObjectOfType<VikingControl>();
        if (vikingControl != null)
        {
            viking = vikingControl.gameObject;
        }

        gameAgent = GameObject.FindObjectOfType<GameAgent>();
        SceneManager.Dialogs.script = GameObject.FindObjectOfType<Dialog>();
    }

    public static void OnSceneLoaded()
    {
        Debug.Log("Scene loaded: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        GameDataManager.Instance.EnsureGameState();
        GameDataManager.Instance.SaveLoadedSceneToHistory(LevelManager.Instance.CurrentLevel);

        // Collected before the level, pool and dialog managers are notified.
        CollectSceneObjects();
        // Level and tutorial setup run only for levels with a model.
        if (LevelManager.Instance.HasModel(LevelManager.Instance.CurrentLevel))
        {
            LevelManager.Instance.OnSceneLoaded();
            Tutorial.OnSceneLoaded();
        }

        AudioManager.Instance.OnSceneLoaded();
        PoolManager.OnSceneLoaded();
        DialogManager.OnSceneLoad();

        TuneSceneVariation();
        CursorManager.Instance.OnSceneLoaded();
    }
        
	private static void TuneSceneVariation()
	{
		// FindObjectsOfType returns only active objects, so inactive Variative components are not
		// tuned.
		Variative.FindObjectsOfType<Variative>().ToList().ForEach(x => x.Tune());
	}

    public static class Dialogs
    {
        /// <summary>
        /// Set by CollectSceneObjects; QuestManager plays hint dialogs through it.
        /// </summary>
        public static Dialog script;
    }
}
