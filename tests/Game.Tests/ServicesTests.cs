/*
 * Runs levels and services the way the game starts them, then reads their effects from Play.Log,
 * the analytics recorders and the purchase callbacks. Load is the common path: NewProcess resets
 * static initialization and the recorders, Play.Start boots the game, an optional hook changes
 * state, and then the level scene is built with the objects the test places and run. Reported
 * pulls achievement ids out of the social progress log lines, so achievement tests compare ordered
 * id lists. Purchases subscribes to the shop's static buy event and collects each answer in order,
 * and StandInStore.NextPurchaseSucceeds decides whether the next store purchase is paid. The last
 * tests call the map, save editor, god mode, blurred grabber and letter spacing directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Achievements, analytics, purchases, the map and developer tools, and the bundled helpers.
public class ServicesTests
{
    /// <summary>
    /// Resets the API initialization flag and clears both analytics recorders, so every run starts
    /// initialization again and sees only its own events.
    /// </summary>
    static void NewProcess()
    {
        Play.SetStatic(typeof(APIInitializationManager), "isInitialized", false);
        UnityEngine.Analytics.Analytics.recordedEvents.Clear();
        Amplitude.LoggedEvents.Clear();
    }

    // Tar as the host builds it, with what the test's scene also holds.
    static void Tar(Action holds = null) { Load(Level.Tar, holds); }

    // A level run from the title as the game runs it; the scene also holds what the test places.
    static void Load(Level level, Action holds = null, Action before = null)
    {
        // Reset comes before Play.Start, so the start runs API and analytics initialization again.
        NewProcess();
        Play.Start();
        // The hook runs after start-up but before the scene is built and run, so state it changes
        // is what the level reads when it runs.
        before?.Invoke();
        Play.Scene(level.GetStringValue(), holds);
        Singleton<LevelManager>.Instance.RunLevel(level);
        // Five seconds of play let the scene load and the level's start-up finish before the test
        // asserts.
        Play.Seconds(5);
    }

    /// <summary>
    /// Selects social progress lines that carry the given value and returns their third
    /// space-separated word, the achievement id; for a line like "[Social] progress ID = 100 ..."
    /// that word is ID. The log is read under its lock.
    /// </summary>
    static List<string> Reported(string progress = "100")
    {
        lock (Play.Log) return Play.Log.Where(l => l.StartsWith("[Social] progress ") && l.Contains(" = " + progress + " "))
            .Select(l => l.Split(' ')[2]).ToList();
    }

    [Fact]
    public void Level1ReportsStraightToActionThenFirstDeathOnce()
    {
        // The Level1 achievements object is placed active in Tar's scene before the level runs.
        Tar(() => Play.Place<AchievementsLevel1>("Achievements", Vector3.zero).gameObject.SetActive(true));
        var viking = SceneManager.vikingDeath;
        // WeaponFounded is set before the first death; the two ids below are reported in the order
        // straight-to-action, then first death.
        LevelManager.SetFact(Fact.WeaponFounded);
        viking.Die(StoryEventName.BoilingTar);
        Play.Seconds(5);
        // A second identical death adds no report, so first death is reported once.
        viking.Die(StoryEventName.BoilingTar);
        Assert.Equal(new[] { "GPGS_ACHIEVEMENT_STRAIGHT_TO_ACTION", "GPGS_ACHIEVEMENT_FIRST_DEATH" }, Reported());
    }

    [Fact]
    public void StoryOutcomesReportTheirLevelsAchievements()
    {
        // Passing a component type to the GameObject constructor adds that component, so each
        // object carries one level's achievements.
        Tar(() => { foreach (var t in new[] { typeof(AchievementsLevel2), typeof(AchievementsLevel3), typeof(AchievementsLevel4), typeof(AchievementsLevel5), typeof(AchievementsLevel6) })
            new GameObject(t.Name, t); });
        var game = Singleton<GameDataManager>.Instance;
        // Story events are opened first and facts set afterwards; the expected ids list the
        // reports in the same order, eight for events and then six for facts.
        foreach (var e in new[] { StoryEventName.RedKnightDies, StoryEventName.SparedDragon, StoryEventName.KilledByGreenKnightInFightVariation2, StoryEventName.BardDislike,
            StoryEventName.PredatorJabberWocky, StoryEventName.WarlockStaffBroken, StoryEventName.BiggsAndWedgeAlive, StoryEventName.UndeadArmyAttacked })
            game.OpenStoryEvent(e);
        foreach (var f in new[] { Fact.TimeTravelFinished, Fact.BardLike, Fact.BardBroughtJabberwocky, Fact.ThirdShipAttack, Fact.IceRockMelted, Fact.SigurdFinishedFlightToDragon })
            LevelManager.SetFact(f);
        Assert.Equal(new[] { "RED_KNIGHT_DEAD", "DRAGON_ALIVE", "HAMSTER_DEATH", "BARD_DISLIKE", "JABB_PREDATOR", "BLACK_MAGIC", "SHIP_FIRE_EXT", "ALLIANCE_WIN",
            "TIME_LOOP", "BARD_LIKE", "MUTAL_FRIEND", "SKY_WOLF", "MATRIX", "LAVA_SURFER" }.Select(id => "GPGS_ACHIEVEMENT_" + id), Reported());
    }

    [Fact]
    public void CountedAchievementsNeedTheirCountsAndNoFailures()
    {
        Tar(() => { new GameObject("L2", typeof(AchievementsLevel2)); new GameObject("L5", typeof(AchievementsLevel5)); new GameObject("L6", typeof(AchievementsLevel6)); });
        // A fact raises its event only when it changes: each hit here comes after a checkpoint cleared the last.
        for (int hit = 1; hit <= 11; hit++) { LevelManager.SetFact(Fact.FireballHit); LevelManager.SetFact(Fact.FireballHit, false); }
        // Of all the hits, the failure event and the facts below, only FIRE_PROOF gets reported in
        // this run.
        Singleton<GameDataManager>.Instance.OpenStoryEvent(StoryEventName.KilledByEnemyShip);
        foreach (var f in new[] { Fact.ArrowHit, Fact.LavaRockHit, Fact.IceRockMelted, Fact.ThirdShipAttack, Fact.SigurdFinishedFlightToDragon }) LevelManager.SetFact(f);
        Assert.Equal(new[] { "GPGS_ACHIEVEMENT_FIRE_PROOF" }, Reported());
    }

    [Fact]
    public void TavernReportsChatterboxOnTheFullToldSetAndRiseAndShine()
    {
        Load(Level.Tavern, () =>
        {
            new GameObject("Achievements", typeof(AchievementsTavern));
            // Two SetFactWithStringValue objects carry the values a and b, the full set of
            // dialogues that can be told.
            foreach (var told in new[] { "a", "b" }) new GameObject(told, typeof(SetFactWithStringValue)).GetComponent<SetFactWithStringValue>().factValue = told;
        });
        Assert.Empty(Reported());
        // Telling only a reports nothing; the value b;a holds both told dialogues, and the
        // chatterbox report comes after it.
        LevelManager.SetFact(Fact.DialogueTold, factValue: "a");
        LevelManager.SetFact(Fact.DialogueTold, factValue: "b;a");
        LevelManager.SetFact(Fact.WokeUpInTavern);
        Assert.Equal(new[] { "GPGS_ACHIEVEMENT_CHATTERBOX", "GPGS_ACHIEVEMENT_RISE_AND_SHINE" }, Reported());
    }

    [Fact]
    public void TavernReportsAllStoriesWhenEveryChapterOneEventIsOpen()
    {
        var keys = new[] { "KilledByRedKnight", "RedKnightSurvives", "RedKnightDies", "KilledDragon", "SparedDragon", "KilledByGreenKnightInFightVariation1", "KilledByGreenKnightInFightVariation2",
            "EggFound", "BardLike", "BardDislike", "HerbivorousJabberWocky", "PredatorJabberWocky", "VampireKilled", "WarlockFight", "WarlockStaffBroken", "AllianceArmyAttacked",
            "UndeadArmyAttacked", "ElvesArmyAttacked", "OrcsArmyAttacked", "VampireSlayer" };
        // The before hook marks every chapter-one event but the first as open before the Tavern
        // runs, so the check at level run finds one missing.
        Load(Level.Tavern, () => new GameObject("Achievements", typeof(AchievementsTavern)),
            () => { foreach (var k in keys.Skip(1)) Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[Enum.Parse<StoryEventName>(k)] = true; });
        Assert.Empty(Reported());
        // The last event is set straight in the state, with no opening call; the level has to run
        // again before ALL_STORIES is reported.
        Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight] = true;
        Singleton<LevelManager>.Instance.RunLevel(Level.Tavern);
        Play.Seconds(5);
        Assert.Equal(new[] { "GPGS_ACHIEVEMENT_ALL_STORIES" }, Reported());
    }

    [Fact]
    public void AnalyticsReachBothServicesFromTheStartAndRunLevel()
    {
        Tar();
        // Tar's scene string is Level1, and that is the value the RunLevel property carries in
        // both services and in the Amplitude log line.
        Assert.Contains(UnityEngine.Analytics.Analytics.recordedEvents, e => e.eventName == "Levels" && (string)e.eventData["RunLevel"] == "Level1");
        Assert.Contains(Amplitude.LoggedEvents, e => e.name == "Levels" && (string)e.properties["RunLevel"] == "Level1");
        Assert.True(Play.Logged("Amplitude: event Levels {RunLevel=Level1}"));
    }

    [Fact]
    public void AnalyticsSendNothingBeforeInit()
    {
        Play.Fresh();
        NewProcess();
        // With the analytics flag cleared, the early event is dropped rather than queued; only the
        // event logged after Init is recorded.
        Play.SetStatic(typeof(DRADEROAnalytics), "isInitialized", false);
        DRADEROAnalytics.LogEvent("early");
        Assert.Empty(UnityEngine.Analytics.Analytics.recordedEvents);
        // Init with Unity only, so Amplitude gets nothing even after initialization.
        DRADEROAnalytics.Init(useUnity: true, useAmplitude: false);
        DRADEROAnalytics.LogEvent("later");
        Assert.Equal("later", UnityEngine.Analytics.Analytics.recordedEvents.Single().eventName);
        Assert.Empty(Amplitude.LoggedEvents);
    }

    /// <summary>
    /// The handler is added to a static event, and the returned list fills in call order as the
    /// shop answers.
    /// </summary>
    static List<(PurchaseItemType, PurchaseResult)> Purchases()
    {
        var answers = new List<(PurchaseItemType, PurchaseResult)>();
        DRADEROItemsShop.onItemBuy += (type, result) => answers.Add((type, result));
        return answers;
    }

    /// <summary>
    /// Reads the private lastBuyedChapter field of the app settings through reflection.
    /// </summary>
    static GameChapter LastBuyedChapter()
    {
        return (GameChapter)typeof(AppSettings).GetField("lastBuyedChapter", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Singleton<GameDataManager>.Instance.appState);
    }

    [Fact]
    public void UnpaidPurchasesFailAndUnlockNothing()
    {
        NewProcess();
        Play.Start();
        var answers = Purchases();
        // With no paid answer set, BEER fails.
        DRADEROItemsShop.BuyItem(PurchaseItemType.BEER);
        DRADEROItemsShop.BuyItem(PurchaseItemType.UNLOCK_CHAPTER_ONE);
        // The chapter product is never registered with the store: even a paid answer cannot reach it.
        UnityEngine.Purchasing.StandInStore.NextPurchaseSucceeds = true;
        DRADEROItemsShop.BuyItem(PurchaseItemType.UNLOCK_CHAPTER_ONE);
        // NONE is not in the shop: it gives no answer to the list and only logs, so three answers
        // are expected for four purchases.
        DRADEROItemsShop.BuyItem(PurchaseItemType.NONE);
        Assert.Equal(new[] { (PurchaseItemType.BEER, PurchaseResult.FAIL), (PurchaseItemType.UNLOCK_CHAPTER_ONE, PurchaseResult.FAIL), (PurchaseItemType.UNLOCK_CHAPTER_ONE, PurchaseResult.FAIL) }, answers);
        // The failed chapter purchases leave lastBuyedChapter at CHAPTER_ONE, isDonated false, and
        // no Purchases analytics event.
        Assert.Equal(GameChapter.CHAPTER_ONE, LastBuyedChapter());
        Assert.False(Singleton<GameDataManager>.Instance.appState.isDonated);
        Assert.DoesNotContain(UnityEngine.Analytics.Analytics.recordedEvents, e => e.eventName == "Purchases");
        Assert.True(Play.Logged("Have no item in shop: NONE"));
    }

    [Fact]
    public void PaidBeerRunsTheSuccessPath()
    {
        NewProcess();
        Play.Start();
        var answers = Purchases();
        // The paid answer covers one purchase only: the first BEER succeeds and the second fails.
        UnityEngine.Purchasing.StandInStore.NextPurchaseSucceeds = true;
        DRADEROItemsShop.BuyItem(PurchaseItemType.BEER);
        DRADEROItemsShop.BuyItem(PurchaseItemType.BEER);
        Assert.Equal(new[] { (PurchaseItemType.BEER, PurchaseResult.SUCCESS), (PurchaseItemType.BEER, PurchaseResult.FAIL) }, answers);
        // A success records a Purchases analytics event naming the item.
        Assert.Contains(UnityEngine.Analytics.Analytics.recordedEvents, e => e.eventName == "Purchases" && (string)e.eventData["PurchaseSucceseful"] == "BEER");
        Assert.True(Play.Logged("Handle beer purchase"));
    }

    [Fact]
    public void PurchasePanelPausesBuysTheChapterAndRestores()
    {
        Load(Level.Tavern);
        var answers = Purchases();
        var panel = UIManager.Instance.PurchasePanel;
        // Showing the panel turns on the partial pause; after the buy button and half a second the
        // pause is off and the panel has answered a failed chapter purchase.
        panel.Show();
        Assert.True(TimeManager.partialPause.On);
        panel.buyButton.onClick.Invoke();
        Play.Seconds(0.5f);
        Assert.False(TimeManager.partialPause.On);
        Assert.Equal(new[] { (PurchaseItemType.UNLOCK_CHAPTER_ONE, PurchaseResult.FAIL) }, answers);
        panel.restoreButton.onClick.Invoke();
        // Restore is sent automatically and only logs.
        Assert.True(Play.Logged("[MobilePurchaseManager] Purchases restoring auto. Check"));
    }


    // Archie in the Tavern as its scene holds him: a room with his stay point, the room switcher, the tavern's dialog.
    static void TavernWithArchie()
    {
        // The room stays inactive while its LevelRoom gets filled fields, level Tar and the
        // stay-point child, and is switched on only once all are in place.
        var room = new GameObject("TarRoom"); room.SetActive(false);
        ((LevelRoom)Scenes.Fill(typeof(LevelRoom), room.AddComponent<LevelRoom>())).level = Level.Tar;
        new GameObject("ArchieStayPoint", typeof(ArchieStayPoint)).transform.SetParent(room.transform);
        room.SetActive(true);
        Scenes.Make<RoomSwitcher>("RoomSwitcher");
        Scenes.Make<DialogTavern>("Dialog");
        // Archie comes with an audio source, facing and walking components; he is switched on only
        // after his Body animator child and follower reference are set.
        var archie = Play.Place<ArchieTavern>("Archie", Vector3.zero, typeof(AudioSource), typeof(RagnarFacing), typeof(ArchieWalk));
        new GameObject("Body", typeof(Animator)).transform.SetParent(archie.transform);
        Scenes.Set(archie, "follower", archie.GetComponent<ArchieWalk>());
        archie.gameObject.SetActive(true);
    }


    // The player's tap on Archie, then on the answer; the bubbles' animations play their part.
    static string TalkToArchie(params string[] answers)
    {
        string said = null;
        // Archie is tapped only when there are answers; with none, the method returns null.
        if (answers.Length > 0) UnityEngine.Object.FindObjectOfType<ArchieTavern>().Activate();
        foreach (var answer in answers)
        {
            // For each answer: wait, let the opening animation play, read the last text bubble,
            // click the active answer with that text, and let the closing animation play. The
            // return value is the line shown before the last answer.
            Play.Seconds(0.5f);
            Play.Animate<CloudOpening>();
            said = UnityEngine.Object.FindObjectsOfType<DialogTextBubble>().Last().text.text;
            UnityEngine.Object.FindObjectsOfType<DialogAnswer>().First(a => a.gameObject.activeInHierarchy && a.text.text == answer).button.onClick.Invoke();
            Play.Animate<CloudClosing>();
        }
        return said;
    }

    [Fact]
    public void ArchiesBeerFailsUnpaidAndOnlyAPaidOneRecordsTheDonationAndShowsThePicture()
    {
        Load(Level.Tavern, TavernWithArchie);
        var answers = Purchases();
        var picture = UIManager.Instance.PurchasePicturePanel;
        // The picture is hidden first, so seeing it active later means the paid purchase showed
        // it.
        picture.gameObject.SetActive(false);
        // The line is read before the pay answer; with no paid answer the beer fails, and neither
        // app.dat nor the picture changes.
        Assert.StartsWith("Archie names the price", TalkToArchie("Sigurd wants to donate.", "Sigurd pays for the beer."));
        Assert.Equal(new[] { (PurchaseItemType.BEER, PurchaseResult.FAIL) }, answers);
        Assert.False(FileManager.LoadFromFile<AppSettings>("app.dat").isDonated);
        Assert.False(picture.gameObject.activeSelf);
        UnityEngine.Purchasing.StandInStore.NextPurchaseSucceeds = true;
        TalkToArchie("Sigurd wants to donate.", "Sigurd pays for the beer.");
        Assert.Equal(PurchaseResult.SUCCESS, answers.Last().Item2);
        // Only the paid purchase writes isDonated to app.dat and shows the picture with a sprite.
        Assert.True(FileManager.LoadFromFile<AppSettings>("app.dat").isDonated);
        Assert.True(picture.gameObject.activeSelf && picture.picture.sprite != null);
        // After the donation, Archie's line before goodbye is the thanks for a beer already
        // bought.
        Assert.Equal("Archie thanks Sigurd for the beer he already bought.", TalkToArchie("Sigurd says goodbye."));
    }

    [Fact]
    public void SteamPurchasesMeetASteamThatIsNotRunning()
    {
        Play.Start();
        // Restoring on a machine where Steam is not running logs the init failure and the
        // uninitialized manager instead of throwing.
        new SteamPurchasingManager().RestorePurchases();
        Assert.True(Play.Logged("[Steamworks] SteamAPI.Init() failed: Steam is not running."));
        Assert.True(Play.Logged("SteamManager not initialized!"));
    }

    // Unity's serializer gives the LevelManager prefab a default session; the placeholder prefab has none.
    static void SerializedSession() { Singleton<LevelManager>.Instance.levelSession = new LevelSession(); }

    static LoadLevelButton LevelButton(Level level)
    {
        // The button's child Text starts as Button, so the check below shows the map wrote the
        // level name into it.
        var button = new GameObject(level.ToString(), typeof(Image), typeof(Button), typeof(LoadLevelButton));
        var text = new GameObject("Text", typeof(Text));
        text.GetComponent<Text>().text = "Button";
        text.transform.SetParent(button.transform);
        button.GetComponent<LoadLevelButton>().level = level;
        return button.GetComponent<LoadLevelButton>();
    }

    [Fact]
    public void MapOffersOnlyAvailableLevelsAndRunsThem()
    {
        NewProcess();
        Play.Start();
        SerializedSession();
        Play.Scene("Map", () => { LevelButton(Level.Tar); LevelButton(Level.Lava); });
        // GoToMap loads the Map scene; each button is interactable only if its level is available,
        // so Tar is on and Lava, still locked, is off.
        SceneManager.gameAgent.GoToMap();
        Play.Seconds(5);
        Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        var tar = GameObject.Find("Tar").GetComponent<Button>();
        Assert.True(tar.interactable);
        Assert.False(GameObject.Find("Lava").GetComponent<Button>().interactable);
        Assert.Equal("Tar", tar.GetComponentInChildren<Text>().text);
        // Clicking Tar runs its scene, named Level1.
        tar.onClick.Invoke();
        Play.Seconds(5);
        Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SaveEditorEditsEventsTriggersAndHistoryThenSavesAndReturns()
    {
        // The hold hook builds the editor's lists and controls in the scene; the before hook
        // changes the loaded prefabs before the scene spawns copies of them.
        Load(Level.Editor, () =>
        {
            new GameObject("StoryEventsList"); new GameObject("TriggerList");
            new GameObject("SaveEditor", typeof(SaveEditor));
            var history = new GameObject("History", typeof(CompletionListChanger), typeof(InputField), typeof(Dropdown)).GetComponent<CompletionListChanger>();
            history.inputField = history.GetComponent<InputField>(); history.dropdown = history.GetComponent<Dropdown>();
            var last = new GameObject("LastLevel", typeof(LastLevelSelector), typeof(Dropdown), typeof(Toggle)).GetComponent<LastLevelSelector>();
            last.dropdown = last.GetComponent<Dropdown>(); last.toggle = last.GetComponent<Toggle>();
        }, () =>
        {
            SerializedSession();
            // The editor's prefabs: a labelled toggle per story event, and a trigger name with its state per trigger.
            var opener = Resources.Load<GameObject>("UI/SaveEditor/EndingOpener");
            opener.AddComponent<Toggle>();
            new GameObject("Label", typeof(Text)).transform.SetParent(opener.transform);
            var trigger = Resources.Load<GameObject>("UI/SaveEditor/TriggerStateEditor");
            trigger.AddComponent<TriggerStateChanger>();
            new GameObject("Trigger", typeof(Text)).transform.SetParent(trigger.transform);
            var state = new GameObject("State");
            state.transform.SetParent(trigger.transform);
            new GameObject("Text", typeof(Text)).transform.SetParent(state.transform);
        });
        var game = Singleton<GameDataManager>.Instance;
        // Switching on a story event's toggle writes storyEventsOpened at once, before any save.
        GameObject.Find("StoryEventsList").GetComponentsInChildren<Toggle>().Single(t => t.GetComponentInChildren<Text>().text == "KilledByRedKnight").isOn = true;
        Assert.True(game.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight]);
        var changer = GameObject.Find("TriggerList").GetComponentsInChildren<TriggerStateChanger>().First();
        // NextState moves the first trigger on from None, and the State label shows the new value.
        changer.NextState();
        var state = game.gameState.triggers[changer.triggerName];
        Assert.NotEqual(StoryEventName.None, state);
        Assert.Equal(state.ToString(), changer.transform.Find("State").GetComponentInChildren<Text>().text);
        var history = UnityEngine.Object.FindObjectOfType<CompletionListChanger>();
        // After clearing, the item at dropdown index 3 is added; the input field shows the fourth
        // StoryEventName value, so the dropdown follows the enum order.
        history.ClearList();
        history.dropdown.value = 3;
        history.AddStoryEvent();
        Assert.Equal(Extensions.GetValues<StoryEventName>().ElementAt(3).ToString(), history.inputField.text);
        var last = UnityEngine.Object.FindObjectOfType<LastLevelSelector>();
        // Lava is picked by its option text, then marked completed through the toggle.
        last.dropdown.value = last.dropdown.options.FindIndex(o => o.text == "Lava");
        last.OnSelect();
        last.OnCheck(true);
        // Saving returns to the Map; the saved file keeps the edited trigger as a level-session
        // trigger, the last level as Lava completed, and the opened event.
        UnityEngine.Object.FindObjectOfType<SaveEditor>().SaveAndReturn();
        Play.Seconds(5);
        Assert.Equal("Map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        var saved = FileManager.LoadFromFile<GameState>("save.dat");
        Assert.Equal(state, saved.levelSessionTriggers[changer.triggerName]);
        Assert.Equal((Level.Lava, true), (saved.lastPlayableLevelData.level, saved.lastPlayableLevelData.isCompleted));
        Assert.True(saved.storyEventsOpened[StoryEventName.KilledByRedKnight]);
    }

    [Fact]
    public void GodModeIgnoresDeath()
    {
        Tar(() => new GameObject("Achievements", typeof(AchievementsLevel1)));
        // With iddqd set, Die leaves the viking alive and reports no achievement.
        SceneManager.vikingDeath.iddqd = true;
        SceneManager.vikingDeath.Die(StoryEventName.BoilingTar);
        Assert.True(SceneManager.vikingDeath.alive);
        Assert.Empty(Reported());
    }

    [Fact]
    public void BlurredScreenGrabberGrabsOnlyTheNextFrame()
    {
        Play.Fresh();
        var grabber = Play.Place<UnityStandardAssets.ImageEffects.BlurredScreenGrabber>("Camera", Vector3.zero, typeof(Camera));
        grabber.gameObject.SetActive(true);
        grabber.blurShader = Shader.Find("Hidden/FastBlur");
        var target = new RenderTexture(64, 64, 0);
        var source = new RenderTexture(256, 128, 0);
        // A render before GrabNextFrame grabs nothing; after the request, two renders log one
        // grab, so only the next frame is used.
        grabber.OnRenderImage(source, null);
        grabber.GrabNextFrame(target);
        // The camera's render calls OnRenderImage each frame; the stand-in engine draws nothing, so the test does.
        grabber.OnRenderImage(source, null);
        grabber.OnRenderImage(source, null);
        Assert.Single(Play.Log, l => l == "Grab blurred screen");
        // The grab creates the target texture.
        Assert.True(target.IsCreated());
    }

    [Fact]
    public void LetterSpacingSpreadsEachLineAroundItsAlignment()
    {
        Play.Fresh();
        var go = new GameObject("Label", typeof(Text), typeof(LetterSpacing));
        var text = go.GetComponent<Text>();
        text.text = "ab\nc";
        text.fontSize = 20;
        text.alignment = TextAnchor.MiddleCenter;
        go.GetComponent<LetterSpacing>().spacing = 50;
        var mesh = new VertexHelper();
        // Sixteen blank vertices, four per character of ab\nc including the line break.
        for (int i = 0; i < 16; i++) mesh.AddVert(new UIVertex());
        go.GetComponent<LetterSpacing>().ModifyMesh(mesh);
        var x = Enumerable.Range(0, 16).Select(i => { var v = new UIVertex(); mesh.PopulateUIVertex(ref v, i); return v.position.x; }).ToArray();
        // At font size 20, a and b end 10 apart and sit around the centre at -5 and 5; c, alone on
        // its centred line, and the line break stay at 0.
        Assert.Equal(new float[] { -5, -5, -5, -5, 5, 5, 5, 5, 0, 0, 0, 0, 0, 0, 0, 0 }, x);
    }
}
