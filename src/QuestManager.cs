/*
 * Tracks the quests started in the current level and drives the hint timer that decides when a
 * quest hint becomes available. Quest definitions come from a JSON file named after the active
 * scene, which is parsed once and cached. Each started quest is a QuestItem kept in insertion
 * order, and the first uncompleted one is the active quest. LevelManager events snapshot the quest
 * list on session save and restore it on checkpoint load, while three static events tell listeners
 * whether the hint marker should be hidden, shown as new or shown as already heard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding.Serialization.JsonFx;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;

[Prefab("QuestManager", false)]
public class QuestManager : Singleton<QuestManager>
{
    /// <summary>
    /// Dialog asked before the first hint of a quest; RAGNAR_PREHINT_ALTER_DIALOG is used for later
    /// ones.
    /// </summary>
    public static string RAGNAR_PREHINT_DIALOG = "ragnarHint";

    public static string RAGNAR_PREHINT_ALTER_DIALOG = "ragnarAlternateHint";

    [SerializeField] private const float TIME_FOR_HINT = 120; //seconds to wait before hint appear

    #region event
    /// <summary>
    /// Fired when a hint is about to play or its quest completes.
    /// </summary>
    public static event Action onHintDisabled = () => { };
    /// <summary>
    /// Fired when the timer expires with every hint already told, or when the player declines a
    /// hint.
    /// </summary>
    public static event Action onHintBecomeIdle = () => { };
    /// <summary>
    /// Fired when the timer expires and some hint is still untold.
    /// </summary>
    public static event Action onNewHintEnabled = () => { };

    /// <summary>
    /// Snapshot taken on session save; null until then and after AddStartQuestOnLevelStart.
    /// </summary>
    private List<QuestItem> savedQuests;
    #endregion

    /// <summary>
    /// Quests that player has already initiated
    /// </summary>
    private List<QuestItem> quests = new List<QuestItem>();

    /// <summary>
    /// Quests that are used in current level
    /// </summary>
    private Dictionary<string, JSONNode> questFiles = new Dictionary<string, JSONNode>();

    private const string questsFileName = "quests";

    private void OnEnable()
    {
        LevelManager.Instance.OnSessionSave += SaveQuestsState;
        LevelManager.Instance.OnCheckPointLoaded += LoadQuestsState;
        LevelManager.Instance.OnFactDone += RespondToFact;
    }

    private void OnDisable()
    {
        if (LevelManager.Instance != null) //что-то он приходит после Instance = null
        {
            LevelManager.Instance.OnSessionSave -= SaveQuestsState;
            LevelManager.Instance.OnCheckPointLoaded -= LoadQuestsState;
            LevelManager.Instance.OnFactDone -= RespondToFact;
        }
    }

    private void Update()
    {
        // The countdown runs only while there is an active quest and the game is not paused. Once
        // it reaches zero the condition fails, so one event fires per expiry. Example:
        // StartHintTimer sets 120, and at 60 frames a second the event fires about 7200 unpaused
        // frames later.
        if (LevelManager.HintsTimer > 0 && GetActiveQuest() != null 
            && !TimeManager.isPaused)
        {
            LevelManager.HintsTimer -= Time.deltaTime;
            if (LevelManager.HintsTimer <= 0)
            {
                QuestItem quest = GetActiveQuest();
                if (quest != null)
                {
                    bool hintIsNotTold = quest.hints.Any(h => !h.isHintTold);
                    if (hintIsNotTold) onNewHintEnabled(); //если хинт ещё не рассказывали, то он будет иметь вид "!", в другом случае - "?"
                    else onHintBecomeIdle();
                }

                Debug.Log("TimeBeforeHintShow finished");
            }
        }
    }

    private void SaveQuestsState()
    {
        savedQuests = quests.Clone();
    }

    private void LoadQuestsState()
    {
        // With no snapshot yet, a checkpoint load keeps the current quest list.
        if (savedQuests != null) quests = savedQuests.Clone();
    }

    public static void StartHintTimer()
    {
        // Restarts the countdown; IsHintEnabled stays false until it runs out.
        LevelManager.HintsTimer = TIME_FOR_HINT;
    }

    private void RespondToFact(Fact fact)
    {
        switch (fact)
        {
            case Fact.WeaponFounded:
                break;
        }
    }

    public static QuestItem GetActiveQuest()
    {
        // Insertion order decides which uncompleted quest is active.
        return Instance.quests.FirstOrDefault(quest => !quest.completed);
    }

    public static List<QuestItem> CompletedQuests
    {
        get
        {
            return Instance.quests.Where(quest => quest.completed).ToList();
        }
    }

    public static QuestItem GetQuestItemByName(QuestName name)
    {
        return Instance.quests.FirstOrDefault(q => q.QuestId == name);
    }

    public void AddStartQuestOnLevelStart()
    {
        // Drops any snapshot from a previous level so a checkpoint load cannot bring it back.
        savedQuests = null;
        JSONNode json = GetStartQuest();
        if (json != null)
        {
            Instance.quests.Add(CreateQuestForNode(json));
        }
        // The timer starts even when the scene has no start quest, but Update counts it down only
        // once a quest is active.
        StartHintTimer();
    }

    public static void ManageQuest(QuestName quest, bool addNewQuest = true)
    {
        if (addNewQuest)
        {
            AddQuest(quest);
        }
        else
        {
            CompleteQuestWithName(quest);
        }
    }


    public static void AddQuest(QuestName newQuest)
    {
        // Any quest with this id, completed or not, blocks adding it again.
        if (!Instance.CheckQuestWasInitiated(newQuest))
        {
            // The active quest is completed before the JSON lookup, so a name missing from the
            // scene file still ends it without adding anything.
            CompleteCurrentActiveQuest();
            JSONNode questNode = GetQuest(newQuest); //джисонка найдена
            if (questNode != null)
            {
                // Looks the JSON up again; the file is cached by then.
                QuestItem quest = Instance.CreateQuestItemForName(newQuest);
                Instance.quests.Add(quest);
                Debug.Log("Quest added " + quest.QuestId.GetStringValue());
                StartHintTimer();
            }
        }
    }

    public static void CompleteCurrentActiveQuest()
    {
        QuestItem currentQuest = GetActiveQuest();
        Instance.CompleteQuest(currentQuest);
    }

    public static void CompleteQuestWithName(QuestName questName)
    {
        QuestItem quest = GetQuestItemByName(questName);
        Instance.CompleteQuest(quest);
    }

    private void CompleteQuest(QuestItem questItem)
    {
        // Null, as when there is no active quest, is ignored.
        if (questItem != null)
        {
            Debug.Log("Quest completed " + questItem.QuestId.GetStringValue());
            questItem.completed = true;
            LevelManager.HintsTimer = 0f; //тут тоже обнулим таймер, чтобы не срабатывал закравшийся в него хинт, ибо квест выполнен, а хинты не нужны
            onHintDisabled();
        }
    }

    public static void ShowActiveHint()
    {
        QuestItem quest = GetActiveQuest();
        if (quest != null) //если таковой квест имеется
        {
            // Prefers the first untold hint; once all are told, the last one is replayed.
            QuestHint hint = quest.hints.FirstOrDefault(h => !h.isHintTold);
            if (hint == null) hint = quest.hints.LastOrDefault();
            if (hint != null)
            {
                bool showHint = false;
                // The lead-in dialog differs for the hint that IsFirst reports as first.
                var hintDialogName = quest.hints.IsFirst(hint) ? RAGNAR_PREHINT_DIALOG : RAGNAR_PREHINT_ALTER_DIALOG;
                // The choice callback only records whether the player picked "hint"; the branch
                // runs in the completion callback after the lead-in dialog ends.
                SceneManager.Dialogs.script.many(hintDialogName, result => {
                    showHint = result.Equals("hint");
                }, null, () => {                                          
                    if (showHint) {
                        onHintDisabled();
                        SceneManager.Dialogs.script.many(hint.HintDialogueName, null, null, () => {
                            // The hint counts as told, and the countdown restarts, only when its
                            // dialog finishes.
                            hint.isHintTold = true;
                            StartHintTimer();
                        });
                    }
                    else {
                        onHintBecomeIdle();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Проверяет, была ли инициализирована задание
    /// </summary>
    private bool CheckQuestWasInitiated(QuestName questName)
    {
        return (quests.Any(quest => quest.QuestId == questName));
    }

    public static bool IsHintEnabled()
    {
        // CompleteQuest zeroes the timer, so this is true right after a completion if an older
        // quest is still uncompleted.
        return GetActiveQuest() != null && LevelManager.HintsTimer <= 0;
    }

    /// <summary>
    /// Creates new quest for questName
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public QuestItem CreateQuestItemForName(QuestName name)
    {
        JSONNode json = GetQuest(name);
        return CreateQuestForNode(json);
    }

    public QuestItem CreateQuestForNode(JSONNode questNode)
    {
        QuestItem quest = new QuestItem(questNode);
        return quest;
    }

    /// <summary>
    /// Возвращает файл с квестами для определённой сцены
    /// </summary>
    /// <returns></returns>
    private static JSONNode GetQuestFile(string fileName)
    {
        //если квест ещё не инициализовался, то подгружем json таковой сцены
        if (!Instance.questFiles.ContainsKey(fileName))
        {
            // Files live under a Resources folder in Quests and are named after the scene.
            string questsPath = "Quests/" + fileName;
            TextAsset textAsset = Resources.Load(questsPath) as TextAsset;
            // A missing file is not cached, so every later call tries to load it again.
            if (textAsset == null)
            {
                return null;
            }
            Instance.questFiles.Add(fileName, JSON.Parse(textAsset.text));
        }
        JSONNode questFile = Instance.questFiles[fileName];
        return questFile;
    }

    /// <summary>
    /// Возвращает json квеста по имени
    /// </summary>
    public static JSONNode GetQuest(QuestName quest)
    {
        // The quest must be defined in the active scene's file; quests of other scenes are not
        // found.
        JSONNode questFile = GetQuestFile(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        if (questFile == null) return null;
        return questFile.Children.ToList().FirstOrDefault(node => node["questId"].Value == quest.GetStringValue());
    }

    public static JSONNode GetStartQuest()
    {
        JSONNode questFile = GetQuestFile(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        if (questFile == null) return null;
        // The first node flagged startQuest wins; if none is flagged, this returns null.
        return questFile.Children.ToList().FirstOrDefault(node => node["startQuest"].AsBool == true);
    }
}
