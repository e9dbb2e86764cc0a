/*
 * Holds the player's saved progress (GameState) and app settings (AppSettings), loads and saves
 * each through FileManager under its own file name, and lazily builds the static model of levels,
 * endings and triggers. When the singleton is configured it makes sure both states exist,
 * replacing them with fresh ones if loading throws. Opening a story event marks it as opened,
 * appends it to the history, sets every trigger that lists it as a variant, saves, and then raises
 * OnStoryEventOpened. Whether a level is available or completed is worked out by combining the
 * model's delegates with the map of opened events. The level-end callbacks inside the model call
 * back into the singleton instance to open further events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

[Prefab("GameDataManager", true)]
public class GameDataManager : Singleton<GameDataManager>
{
    /// <summary>
    /// Raised at the very end of OpenStoryEvent, after the game state has been written, so handlers
    /// see the saved state; if nothing subscribes, the null check skips it.
    /// </summary>
    public event Action<StoryEventName> OnStoryEventOpened; 

    /// <summary>
    /// Passed to FileManager for both loading and saving; if this changes, a file written under the
    /// old name is no longer read.
    /// </summary>
    private const string GAME_STATE_FILE_NAME = "save.dat";
    private const string APP_SETTINGS_FILE_NAME = "app.dat";

    public GameState gameState;
    /// <summary>
    /// Excluded from the component's serialization; it is persisted on its own through
    /// SaveAppState.
    /// </summary>
    [System.NonSerialized] public AppSettings appState;

    public Vector3 cameraPosition;

    public bool returnCameraFromDeath;

    /// <summary>
    /// Built by InstantiateGame on first access and reused afterwards, so every caller in a session
    /// shares the same model objects. CreateNewGameState reads it, so creating a first game state
    /// also builds the model.
    /// </summary>
    public GameModel CurrentGameModel
    {
        get
        {
            if (currentGameModel == null)
            {
                currentGameModel = InstantiateGame();
            }

            return currentGameModel;
        }
    }

    /// <summary>
    /// Rebuilt when null or empty, so clearing the list makes the next access recreate it.
    /// </summary>
    public List<InputSourceStrategy> InputSourceStrategies
    {
        get
        {
            if (inputSourceStrategies == null || inputSourceStrategies.Count == 0)
            {
                inputSourceStrategies = InstantiateInputSourceStrategies();
            }

            return inputSourceStrategies;
        }
    }

    private GameModel currentGameModel;
    private List<InputSourceStrategy> inputSourceStrategies;
    /// <summary>
    /// Replaced with a new empty list on every ConfigureSingletoneInstance, so the scene history
    /// covers only the current run.
    /// </summary>
    public List<Level> loadedLevels;

    /// <summary>
    /// Reloads only when there is no state or it reports itself as uninitialized. Any exception
    /// during loading, including one thrown from NewGame, is logged and answered with a fresh
    /// state, which CreateNewGameState also writes over the save file.
    /// </summary>
    public void EnsureGameState()
    {
        try
        {
            if (gameState == null || !gameState.Initialized())
            {
                LoadGameState();
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            CreateNewGameState();
        }
    }

    public void SaveLoadedSceneToHistory(Level level)
    {
        loadedLevels.Add(level);
        Debug.LogFormat("Scene {0} added to the list", level);
    }

    /// <summary>
    /// Skips Tavern entries and returns the last remaining one; for example, [Tar, Tavern, Lava,
    /// Tavern] gives Lava. With an empty or Tavern-only history it returns default(Level), the enum
    /// member with value zero, not null.
    /// </summary>
    public Level LastLoadedScene()
    {
        return loadedLevels.Where(l => l != Level.Tavern).LastOrDefault();
    }

    /// <summary>
    /// Unlike EnsureGameState, this checks only for null. On an exception the new settings are not
    /// saved, and isFirstLoad keeps the constructor's value.
    /// </summary>
    public void EnsureAppState()
    {
        try
        {
            if (appState == null)
            {
                LoadAppState();
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            appState = new AppSettings();
        }
    }

    /// <summary>
    /// Game state is ensured before app state, and may build the game model along the way; the
    /// scene history is reset last.
    /// </summary>
    protected override void ConfigureSingletoneInstance(){
        base.ConfigureSingletoneInstance();
        EnsureGameState();
        EnsureAppState();
        loadedLevels = new List<Level>();
    }

    public LevelState GetLevelStateForLevel(Level level)
    {
        // Returns null when the saved state has no entry for the level.
        return gameState.levelStates.FirstOrDefault(x => x.levelName == level);
    }

    public LevelModel GetLevelModelForLevel(Level levelName)
    {
        // Returns null for a level that is not in the model; Available, LevelCompleted and the
        // level lookups below dereference the result.
        return CurrentGameModel.levels.FirstOrDefault(x => x.name == levelName);
    }

    public InputSourceStrategy GetSelectedInputStrategy()
    {
        // Returns null when no strategy matches the stored name; the list built here holds only a
        // point-and-click strategy.
        return InputSourceStrategies.FirstOrDefault(x => x.InputName == appState.selectedInputSourceName);
    }

    public void SetSelectedInputStrategy(InputSourcesName name)
    {
        // Changes the settings in memory only; call SaveAppState or Save to persist them.
        appState.selectedInputSourceName = name;
    }

    /// <summary>
    /// Only the first collection of an item marks it and adds it to the start items; later calls
    /// return early.
    /// </summary>
    public void CollectItem(ItemName name)
    {
        if (gameState.collectedItems[name])
        {
            return;
        }

        gameState.collectedItems[name] = true;
        SelectStartItem(name);

    }

    /// <summary>
    /// Keeps at most the two most recent picks by dropping the oldest; for example, [AXE, HORN]
    /// plus EGG becomes [HORN, EGG]. Nothing stops a duplicate when this is called directly with an
    /// item already in the list.
    /// </summary>
    public void SelectStartItem(ItemName name)
    {
        gameState.startItems.Add(name);
        if (gameState.startItems.Count > 2)
        {
            gameState.startItems.RemoveAt(0);
        }
    }
    
    /// <summary>
    /// Reloads both states unconditionally, with no exception handling, unlike the Ensure methods.
    /// </summary>
    public void Load()
    {
        LoadGameState();
        LoadAppState();
    }

    private void LoadAppState()
    {
        // A null result means no settings were read. Fresh settings are then marked as a first
        // load and written at once, so the next launch finds the file and clears isFirstLoad.
        appState = FileManager.LoadFromFile<AppSettings>(APP_SETTINGS_FILE_NAME);

        if (appState == null)
        {
            appState = new AppSettings();
            appState.isFirstLoad = true;
            SaveAppState();
        }
        else
        {
            // Set on every successful load, whatever value was stored.
            appState.isFirstLoad = false;
        }
    }

    private void LoadGameState()
    {
        // A null result starts a new game, which builds and saves a fresh state. A loaded state is
        // brought up to date by UpdateVersion.
        gameState = FileManager.LoadFromFile<GameState> (GAME_STATE_FILE_NAME);


        if (gameState == null)
        {
            Debug.Log("Game could not be loaded");
            NewGame();
        }
        else
        {
            gameState.UpdateVersion();
        }
    }

    public void Save()
    {
        // Writes game state first, then app settings.
        SaveGameState();
        SaveAppState();
    }

    private void SaveGameState()
    {
        FileManager.SaveToFile<GameState> (gameState, GAME_STATE_FILE_NAME);
    }

    public void SaveAppState()
    {
        FileManager.SaveToFile<AppSettings> (appState, APP_SETTINGS_FILE_NAME);
    }

    /// <summary>
    /// Replaces the current progress and overwrites the save file immediately.
    /// </summary>
    public void NewGame()
    {
        Debug.Log("New game");
        CreateNewGameState ();
    }

    /// <summary>
    /// ContextMenu lets this be run from the component's menu in the Unity inspector. It discards
    /// the settings and saves the defaults.
    /// </summary>
    [ContextMenu("ResetAppState")]
    public void ResetAppState()
    {
        appState = new AppSettings();
        SaveAppState();
    }

    private void CreateNewGameState()
    {
        // The new state is built from the model's level list, so the model must exist first;
        // CurrentGameModel ensures that.
        gameState = new GameState(CurrentGameModel.levels);
        SaveGameState();
    }

    /// <summary>
    /// Map, Editor and Tavern are always open. Any other level must exist in the model; its
    /// available delegate is given the current map of opened story events.
    /// </summary>
    public static bool Available(Level level){
        if (level == Level.Map || level == Level.Editor || level == Level.Tavern) {
            return true;
        }
        return Singleton<GameDataManager>.Instance.GetLevelModelForLevel (level).available.Invoke (Singleton<GameDataManager> .Instance.gameState.storyEventsOpened);
    }

    /// <summary>
    /// Writes both the persistent trigger map and the per-session one. Nothing is saved here;
    /// OpenStoryEvent saves afterwards.
    /// </summary>
    public void SetTrigger(TriggerName trigger, StoryEventName state){
        gameState.triggers [trigger] = state;
        gameState.levelSessionTriggers [trigger] = state;
    }

    /// <summary>
    /// Logs and reports the event to analytics, marks it as opened, and appends it to the history,
    /// so opening the same event twice counts twice in GetStoryEventOpenedCount.
    /// </summary>
    public void OpenStoryEvent(StoryEventName name){
        Debug.LogFormat("Opened Story Event: {0}", name);
        DRADEROAnalytics.LogEvent(CustomEventName.StoryEventOpened.GetStringValue(), new Dictionary<string, object>(){
            {"Story event opened: ", name}
        });
        this.gameState.storyEventsOpened[name] = true;
        this.gameState.storyEventsOpeningHistory.Add (name);
        // Scans every trigger of every level and sets each one that lists this event as a variant.
        // For example, KilledDragon sets FlowerDragon on Lava, and VampireKilled sets
        // VampireOnShip.
        CurrentGameModel.levels.ForEach ((level) => {
            level.triggers.ForEach ((trigger) => {
                trigger.variants.ForEach ((variant) => {
                    if (variant.name == name) {
                        SetTrigger (trigger.name, variant.name);
                    }
                });
            });
        });

        Debug.LogFormat("OpenStoryEvent: {0}, going to save", name);
        SaveGameState();
        if (OnStoryEventOpened != null)
        {
            OnStoryEventOpened(name);
        }
        Debug.LogFormat("OpenStoryEvent: {0}, exit", name);
    }

    /// <summary>
    /// Writes to disk only on the first visit to a room.
    /// </summary>
    public void VisitTavernRoom(Level level){
        if (!IsTavernRoomVisited (level)) {
            this.gameState.tavernRoomVisited[level] = true;
            SaveGameState ();
        }
    }

    public bool IsTavernRoomVisited(Level level){
        bool newLevelVisited = true;
        // Compares the stored flag with true through a local variable, so the result is just the
        // stored flag.
        return this.gameState.tavernRoomVisited [level] == newLevelVisited;
    }

    public bool LevelCompleted(Level level){
        // True once any ending flagged as finishing has been opened; for example, opening Bees
        // completes Mushrooms.
        return GetLevelModelForLevel (level).endings.Where (ending => ending.IsFinishingEnding()).Any (ending => gameState.storyEventsOpened [ending.name]);
    }

    public LevelModel FindLevelByEnding(StoryEventName endingName){
        // Searches only each level's endings list, not its trigger variants, in model order.
        // OutOfBounds appears in Jabberwocky, FlyingShip, Giant and Tavern, so it always resolves
        // to Jabberwocky. Returns null when no level matches.
        return CurrentGameModel.levels.FirstOrDefault(l => l.endings.Any(ending => ending.name == endingName));
    }

    public EndingModel FindEnding(StoryEventName endingName)
    {
        // The name must be an ending in the model: no matching level leads to a null dereference,
        // and First throws when nothing matches.
        return FindLevelByEnding(endingName).endings.First(e => e.name == endingName);
    }

    public List<Level> LevelCompletionHistory(){
        // Maps each opened event to the level that owns it as an ending, dropping events that are
        // not endings, such as EggFound. Repeats are kept in order.
        return gameState.storyEventsOpeningHistory.Select (sen => FindLevelByEnding (sen)).Where(lm => lm != null).Select (lm => lm.name).ToList ();
    }

    public int GetStoryEventOpenedCount(StoryEventName eventName){
        // Counts every occurrence in the history, so an event opened several times returns more
        // than one.
        return gameState.storyEventsOpeningHistory.Count (storyEvent => storyEvent.Equals (eventName));
    }

    /// <summary>
    /// Level order matters, because FindLevelByEnding returns the first match. Trigger variants may
    /// be EndingModels carrying alternative levels, and each level's openedPrecondition reads the
    /// opened-event map produced by earlier levels.
    /// </summary>
    private GameModel InstantiateGame(){
        GameModel gm = new GameModel (new List<LevelModel> () {
            new LevelModel (Level.Tar, new List<EndingModel> () {
                new EndingModel (StoryEventName.KilledByRedKnight, altLevelName : Level.Lava),
                new EndingModel (StoryEventName.BoilingTar),
                new EndingModel (StoryEventName.FallToAbyss),
                new EndingModel (StoryEventName.HeadHitByCuttedTree)
            }, itemWhiteList: new List<ItemName>{ItemName.HORN}, startWeaponType: ItemType.getByName(ItemName.AXE), questLine: "RedKnight"),
            new LevelModel (Level.Lava, new List<EndingModel> () {
                new EndingModel (StoryEventName.Bowlder),
                new EndingModel (StoryEventName.Fireball),
                new EndingModel (StoryEventName.FallToLava)
            }, triggers: new List<TriggerModel> () {
                new TriggerModel (TriggerName.RedKnight, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.RedKnightDies),
                    new StoryEventModel (StoryEventName.RedKnightSurvives)
                }),
                new TriggerModel (TriggerName.FlowerDragon, new List<StoryEventModel> () {
                    new EndingModel (StoryEventName.KilledDragon, isFinishingEnding: false, altLevelName : Level.Mushrooms),
                    new EndingModel (StoryEventName.SparedDragon, isFinishingEnding: false, altLevelName : Level.Mushrooms)
                })
            }, openedPrecondition : openedStoryEvents => openedStoryEvents[StoryEventName.KilledByRedKnight], endingTrigger: delegate(LevelSession session, EndingModel ending) {
                // Decides the RedKnight trigger from whether the session fact is non-null.
                if (session.Facts [Fact.RedKnightDies.ToString()] != null) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.RedKnightDies);
                } else {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.RedKnightSurvives);
                }
            }, startWeaponType: ItemType.getByName(ItemName.RED_KNIGHT_SWORD), questLine: "Dragon"),
            new LevelModel (Level.Mushrooms, new List<EndingModel> () {
                new EndingModel (StoryEventName.Cart),
                new EndingModel (StoryEventName.KilledByGreenKnight),
                new EndingModel (StoryEventName.Horse),
                new EndingModel (StoryEventName.GateSwitcherElectricityHit, openedPrecondition: gameState => gameState.triggers [TriggerName.RedKnight] == StoryEventName.RedKnightDies, isFinishingEnding: true),
                new EndingModel (StoryEventName.KilledByGreenKnightInFightVariation1, altLevelSelector: delegate(GameState gameState) {
                    // The Egg trigger picks the follow-up level: Jabberwocky when the egg was
                    // found, otherwise Vampire here and FlyingShip in the next ending.
                    if(gameState.triggers[TriggerName.Egg] == StoryEventName.EggFound)
                        {
                        return Level.Jabberwocky;
                    }
                    return Level.Vampire;
                }),
                new EndingModel (StoryEventName.KilledByGreenKnightInFightVariation2, altLevelSelector: delegate(GameState gameState) {
                    if(gameState.triggers[TriggerName.Egg] == StoryEventName.EggFound)
                        {
                        return Level.Jabberwocky;
                    }
                    return Level.FlyingShip;
                }),
                new EndingModel (StoryEventName.EggVariationCompleted, openedPrecondition: gameState => gameState.triggers [TriggerName.EggVariation] == StoryEventName.EggVariation, isFinishingEnding: true, altLevelSelector: delegate (GameState gameState) {
                    return Level.Jabberwocky;
                }),
                new EndingModel (StoryEventName.FallToWaterfall, openedPrecondition: gameState => gameState.triggers [TriggerName.RedKnight] == StoryEventName.RedKnightDies, isFinishingEnding: true), 
                new EndingModel (StoryEventName.Bees, openedPrecondition: gameState => gameState.triggers [TriggerName.RedKnight] == StoryEventName.RedKnightDies, isFinishingEnding: true),
                new EndingModel (StoryEventName.ContinuumCollapse, openedPrecondition: gameState => gameState.triggers [TriggerName.RedKnight] == StoryEventName.RedKnightDies, isFinishingEnding: true)

            }, triggers: new List<TriggerModel> () {
                new TriggerModel (TriggerName.Egg, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.EggFound),
                    new StoryEventModel (StoryEventName.EggNotFound)
                }),
                new TriggerModel (TriggerName.Bard, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.BardDislike),
                    new StoryEventModel (StoryEventName.BardLike)
                }),
                new TriggerModel (TriggerName.EggVariation, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.EggVariation)
                })

            }, openedPrecondition : opened => opened [StoryEventName.KilledDragon] || opened [StoryEventName.SparedDragon], endingTrigger: delegate(LevelSession session, EndingModel ending) {
                // Any egg held at the end of the session opens EggFound, which also unlocks
                // Jabberwocky through its precondition.
                if (session.Items [ItemName.EGG] > 0) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.EggFound);
                } else {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.EggNotFound);
                }

                // Reads the session's copies of the persistent and declared triggers. The bard's
                // declared choice counts only when the Red Knight died.
                if (session.constant.triggers [TriggerName.RedKnight] == StoryEventName.RedKnightDies) {
                    if (session.constant.declaredTriggers [TriggerName.Bard] == StoryEventName.BardDislike) {
                        Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.BardDislike);
                    } else {
                        Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.BardLike);
                        // Also records the BardLike fact on the level.
                        LevelManager.SetFact (Fact.BardLike, true);
                    }
                } else {
                    // When the Red Knight survived, BardLike is opened only if neither bard event
                    // has been opened before, so an earlier choice is never overwritten.
                    if (!Singleton<GameDataManager>.Instance.gameState.storyEventsOpened [StoryEventName.BardLike] && !Singleton<GameDataManager>.Instance.gameState.storyEventsOpened [StoryEventName.BardDislike]) {
                        Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.BardLike);
                    }
                }
                    
            }, startWeaponType: ItemType.getByName(ItemName.RED_KNIGHT_SWORD), questLine: "GreenKnight"),
            new LevelModel (Level.Jabberwocky, new List<EndingModel> () {
                new EndingModel (StoryEventName.HeadHit),
                new EndingModel (StoryEventName.OutOfBounds),
                new EndingModel (StoryEventName.KilledByShaman)
            }, triggers: new List<TriggerModel> () {
                new TriggerModel (TriggerName.Jabberwocky, new List<StoryEventModel> () {
                    new EndingModel (StoryEventName.HerbivorousJabberWocky, altLevelName : Level.FlyingShip),
                    new EndingModel (StoryEventName.PredatorJabberWocky, altLevelName: Level.FlyingShip)
                }),

                new TriggerModel (TriggerName.BardLifeState, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.BardLive),
                    new StoryEventModel (StoryEventName.BardDead)
                }),

            }, openedPrecondition : opened => opened [StoryEventName.EggFound], endingTrigger: delegate(LevelSession session, EndingModel ending) {
            }, startWeaponType: ItemType.getByName(ItemName.SWORD_JABBERWOCKY), questLine: "Jabberwocky"),
            new LevelModel (Level.FlyingShip, new List<EndingModel> () {
                new EndingModel (StoryEventName.OutOfBounds),
                new EndingModel (StoryEventName.KilledByEnemyShip),
                new EndingModel (StoryEventName.VampireKilled, isFinishingEnding: false, altLevelName: Level.Vampire)
            }, triggers: new List<TriggerModel> () {
                new TriggerModel (TriggerName.Warlock, new List<StoryEventModel> () {
                    new EndingModel (StoryEventName.WarlockStaffBroken, isFinishingEnding: false, altLevelName: Level.Vampire),
                    new EndingModel (StoryEventName.WarlockFight, isFinishingEnding: false, altLevelName: Level.Vampire)
                }),
                new TriggerModel (TriggerName.VampireOnShip, new List<StoryEventModel> () {
                    new EndingModel (StoryEventName.VampireNotEncountered, isFinishingEnding: true),
                    new EndingModel (StoryEventName.VampireKilled, isFinishingEnding: true, altLevelName : Level.Vampire)
                }),
                new TriggerModel (TriggerName.BiggsAndWedge, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.BiggsAndWedgeAlive),
                    new StoryEventModel (StoryEventName.BiggsAndWedgeDead)
                })
            }, openedPrecondition : opened => opened [StoryEventName.HerbivorousJabberWocky] || opened [StoryEventName.PredatorJabberWocky] || opened [StoryEventName.KilledByGreenKnightInFightVariation1] || opened [StoryEventName.KilledByGreenKnightInFightVariation2], endingTrigger: delegate(LevelSession session, EndingModel ending) {
                // VampireNotEncountered is opened only when it is the declared choice; the
                // VampireKilled branch is not handled here.
                if (session.constant.declaredTriggers [TriggerName.VampireOnShip] == StoryEventName.VampireNotEncountered) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.VampireNotEncountered);
                }
                // Copies an undeclared Warlock choice into both trigger maps as None.
                if (session.constant.declaredTriggers [TriggerName.Warlock] == StoryEventName.None) {
                    Singleton<GameDataManager>.Instance.SetTrigger (TriggerName.Warlock, StoryEventName.None);
                }
                // Unlike the Lava callback, this checks whether the fact key exists rather than
                // whether its value is null.
                if (session.Facts.ContainsKey(Fact.BiggsAndWedgeDead.ToString())) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent(StoryEventName.BiggsAndWedgeDead);
                } else {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent(StoryEventName.BiggsAndWedgeAlive);
                }
            }, startWeaponType: ItemType.getByName(ItemName.AXE2), questLine: "Vampire"),
            new LevelModel (Level.Vampire, new List<EndingModel> () {
                new EndingModel (StoryEventName.KilledByArrow),
                new EndingModel (StoryEventName.VampireSlayer, isFinishingEnding: false, altLevelName: Level.Tavern),
                new EndingModel (StoryEventName.VampireBite)
            }, triggers: new List<TriggerModel> () {
                new TriggerModel (TriggerName.ArmyAttacked, new List<StoryEventModel> () {
                    new StoryEventModel (StoryEventName.ElvesArmyAttacked),
                    new StoryEventModel (StoryEventName.OrcsArmyAttacked),
                    new StoryEventModel (StoryEventName.AllianceArmyAttacked),
                    new StoryEventModel (StoryEventName.UndeadArmyAttacked)
                })
            }, openedPrecondition : opened => opened [StoryEventName.VampireKilled] || opened [StoryEventName.WarlockFight] || opened [StoryEventName.WarlockStaffBroken], endingTrigger: delegate(LevelSession session, EndingModel ending) {
                // Opens the army event matching the declared choice. If the declaration is none of
                // the four, nothing is opened.
                if (session.constant.declaredTriggers [TriggerName.ArmyAttacked] == StoryEventName.AllianceArmyAttacked) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.AllianceArmyAttacked);
                } else if (session.constant.declaredTriggers [TriggerName.ArmyAttacked] == StoryEventName.UndeadArmyAttacked) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.UndeadArmyAttacked);
                } else if (session.constant.declaredTriggers [TriggerName.ArmyAttacked] == StoryEventName.OrcsArmyAttacked) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.OrcsArmyAttacked);
                } else if (session.constant.declaredTriggers [TriggerName.ArmyAttacked] == StoryEventName.ElvesArmyAttacked) {
                    Singleton<GameDataManager>.Instance.OpenStoryEvent (StoryEventName.ElvesArmyAttacked);
                }  
            }, startWeaponType: ItemType.getByName(ItemName.ICE_SWORD), questLine: "Vampire"),
            
            new LevelModel (Level.Giant, new List<EndingModel> () {
                new EndingModel (StoryEventName.OutOfBounds),
            }, openedPrecondition : opened => opened [StoryEventName.VampireSlayer]),
            new LevelModel (Level.Tavern, new List<EndingModel> () {
                new EndingModel (StoryEventName.OutOfBounds)
            })
        });
        // Returned to CurrentGameModel, which caches it.
        return gm;
    }

    /// <summary>
    /// Builds a new list each time it is called; the property caches the result.
    /// </summary>
    private List<InputSourceStrategy> InstantiateInputSourceStrategies(){
        var inList = new List<InputSourceStrategy> ();
        var pointAndClickInputSourceStrategy = new PointAndClickInputSourceStrategy ();
        inList.Add (pointAndClickInputSourceStrategy);
        return inList;
    }
}
