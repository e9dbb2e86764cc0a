/*
 * Each fact loads one level with Load, which first records a declared story event for one trigger
 * in the game state. It then builds the level's scripts with Place, which wires them and fills
 * empty clip lists, or with Scenes.Make. The fact drives them through item picks, direct method
 * calls, SendMessage for engine callbacks, Play.ContinueDialog and Play.Seconds. Results are read
 * from level facts, the inventory and the game state's opened story events.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Levels 4 to 7: each level's objects placed as its scene would hold them, run through the engine's loop.
public class LevelTests4to7
{
    static void Load(Level level, Action place, TriggerName trigger = TriggerName.Jabberwocky, StoryEventName declared = StoryEventName.None)
    {
        Play.Start();
        // The trigger's declared story event is set before Play.Level builds the level; by default
        // Jabberwocky maps to None.
        Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[trigger] = declared;
        Play.Level(level, after: place);
    }

    // The scene gives clip lists a clip.
    static object Clips(object c)
    {
        // Type.GetFields returns the type's own fields, public or private, and inherited public or
        // protected ones, but not private fields of base classes. Of these, each AudioClip[] that
        // is null or empty gets a one-element array holding Sounds/clip, while a filled array is
        // kept: new AudioClip[0] is replaced, two clips stay.
        foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            if (f.FieldType == typeof(AudioClip[]) && !(f.GetValue(c) is AudioClip[] { Length: > 0 })) f.SetValue(c, new[] { Resources.Load<AudioClip>("Sounds/clip") });
        return c;
    }

    static T Place<T>(string name, int depth = 2) where T : Component
    {
        // The component is made and wired with the given depth, then every MonoBehaviour on it and
        // its children, inactive ones included, gets its empty clip lists filled.
        var c = Scenes.Make<T>(name);
        Scenes.Wire(c, depth);
        foreach (var part in c.GetComponentsInChildren<MonoBehaviour>(true)) Clips(part);
        return c;
    }

    static void Pick(params ItemName[] items) { foreach (var item in items) SceneManager.inventory.Pick(item); }

    [Fact]
    public void JabberwockyCauldronOfMeatHatchesThePredatorAsDeclared()
    {
        Boiler boiler = null;
        Load(Level.Jabberwocky, () =>
        {
            // The dialog is wired with depth 1 instead of the default 2.
            Place<DialogLevel4>("Dialog", 1);
            boiler = Place<Boiler>("Boiler");
            var ending = Scenes.Make<EndingScriptLevel4>("EndingScriptLevel4");
            ending.boiler = boiler;
            Scenes.Wire(ending, 2);
        }, TriggerName.Jabberwocky, StoryEventName.PredatorJabberWocky);
        // The level's first dialog is continued before the items are picked, and three meat
        // additions come before Activate.
        Play.ContinueDialog();
        Pick(ItemName.FISH, ItemName.MEAT, ItemName.DRAGON_BLOOD, ItemName.JABBERWOCKY, ItemName.SWORD_JABBERWOCKY);
        for (var i = 0; i < 3; i++) boiler.AddMeatFoodVar1();
        boiler.Activate();
        Play.Seconds(10);
        // After 10 s the Jabberwocky has dropped, the opponent is found, the Jabberwocky item is
        // gone and the ending movie request is in the log.
        Assert.True(LevelManager.ContainsFact(Fact.JabberwockyDropped));
        Assert.True(LevelManager.ContainsFact(Fact.OpponentFounded));
        Assert.False(SceneManager.inventory.Contains(ItemName.JABBERWOCKY));
        Assert.True(Play.Logged("Movies/EndingLevel_4_2"));
        // Once the dialog is continued and 16 s pass, the story event declared in Load is opened
        // and the level counts as completed.
        Play.ContinueDialog();
        Play.Seconds(16);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.PredatorJabberWocky]);
        Assert.True(Singleton<GameDataManager>.Instance.LevelCompleted(Level.Jabberwocky));
    }

    [Fact]
    public void FlyingShipEnginePuzzleStartsTheEngineAndAnUnshieldedShipFallsInBattle()
    {
        EnginePuzzleVar1 puzzle = null;
        EnemyShip enemy = null;
        var valves = new PuzzleValve[5];
        Load(Level.FlyingShip, () =>
        {
            puzzle = Place<EnginePuzzleVar1>("EnginePuzzle");
            // Each valve's index matches its slot, and the array is set on puzzleValves through
            // Scenes.Set.
            for (var i = 0; i < valves.Length; i++) { valves[i] = Place<PuzzleValve>("Valve" + i); valves[i].index = i; }
            Scenes.Set(puzzle, "puzzleValves", valves);
            enemy = Place<EnemyShip>("EnemyShip", 4);
        });
        // The sequence 0, 1, 3 leaves LastActivatedValveIndex at -1; all five in order and then
        // the main valve start the engine within 1 s.
        foreach (var i in new[] { 0, 1, 3 }) puzzle.ActivateValve(valves[i]);
        Assert.Equal(-1, puzzle.LastActivatedValveIndex);
        foreach (var valve in valves) puzzle.ActivateValve(valve);
        puzzle.ActivateMainValve();
        Play.Seconds(1);
        Assert.True(LevelManager.ContainsFact(Fact.EngineStarted));
        // With nothing done to shield the ship, Attack(0) opens KilledByEnemyShip within 12 s.
        enemy.Attack(0);
        Play.Seconds(12);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByEnemyShip]);
    }

    [Fact]
    public void TheTogglePuzzleKeepsTheGearsANeighboursSwitchTurnedThroughACheckpoint()
    {
        EnginePuzzleVar2 puzzle = null;
        var valves = new PuzzleValve[2];
        Load(Level.FlyingShip, () =>
        {
            for (var i = 0; i < valves.Length; i++) valves[i] = Place<PuzzleValve>("Valve" + i);
            // Only valve 0's gear has a neighbour, valve 1's gear, and activating valve 0 alone
            // solves the two-valve puzzle.
            valves[0].gear.neighborsGears = new[] { valves[1].gear };
            puzzle = Place<EnginePuzzleVar2>("EnginePuzzle");
            Scenes.Set(puzzle, "puzzleValves", valves);
        });
        puzzle.ActivateValve(valves[0]);
        Assert.True(puzzle.IsSolved());
        // The checkpoint is taken while the puzzle is solved, valve 0 is activated again, and
        // loading the checkpoint brings the solved state back.
        Singleton<LevelManager>.Instance.OnCheckPoint("test", true);
        puzzle.ActivateValve(valves[0]);
        Singleton<LevelManager>.Instance.LoadCheckpointWithoutSceneReloading();
        Assert.True(puzzle.IsSolved());
    }

    [Fact]
    public void TheFedCaptainDrinksThenSleepsEvenWhenAnotherStateExitsBeforeTheDrink()
    {
        OldCaptainVar1 captain = null;
        Load(Level.FlyingShip, () => captain = Place<OldCaptainVar1>("Captain"));
        // The full plate is picked and given with Activate, the dialog is continued, then the full
        // mug is given the same way.
        Pick(ItemName.FULL_PLATE);
        captain.Activate();
        Play.ContinueDialog();
        Pick(ItemName.FULL_MUG);
        captain.Activate();
        // The animations' part: the idle state exits, then the drink state.
        var listener = captain.transform.Find("animator").GetComponent<Animator>().GetBehaviour<AnimatorStateListener>();
        // The first exit carries a default AnimatorStateInfo and the second one whose
        // shortNameHash is that of "Drink"; the captain must still reach sleep after both.
        listener.OnStateExit(null, default, 0);
        listener.OnStateExit(null, new AnimatorStateInfo { shortNameHash = Animator.StringToHash("Drink") }, 0);
        Play.ContinueDialog();
        Assert.True(LevelManager.ContainsFact(Fact.CaptainSendToSleep));
    }

    static ArmyOnMountains Orcs()
    {
        // ArmyBoss and ArmyArchers are each made as an object with an Animator and that script,
        // named after the type and parented to the army.
        var army = Place<ArmyOnMountains>("Orcs");
        army.armyAttackedStoryEvent = StoryEventName.OrcsArmyAttacked;
        foreach (var t in new[] { typeof(ArmyBoss), typeof(ArmyArchers) })
            Scenes.Make<Animator>(t.Name, t).transform.SetParent(army.transform);
        // FallingArrowsParent is created here but not kept in a variable.
        new GameObject("FallingArrowsParent");
        army.arrowsObject = new GameObject("Arrows", typeof(Animator), typeof(ArrowsGenerator));
        return army;
    }

    [Fact]
    public void VampireArmyAttackedAsDeclaredThenStrongFireMeltsTheIceSwordForTheVampire()
    {
        ArmyOnMountains army = null;
        IceRockSystem ice = null;
        Load(Level.Vampire, () =>
        {
            army = Orcs();
            ice = Place<IceRockSystem>("IceRock");
            var sword = Scenes.Make<IceSword>("IceSword", typeof(BoxCollider2D));
            sword.itemTypeName = ItemName.ICE_SWORD;
            Place<VampireForm>("Vampire");
            Place<DialogLevel6>("Dialog", 1);
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(RawImage));
        }, TriggerName.ArmyAttacked, StoryEventName.OrcsArmyAttacked);
        // After the first dialog is continued, Fired on the army sets ArchersStartFire within 1 s.
        Play.ContinueDialog();
        army.Fired();
        Play.Seconds(1);
        Assert.True(LevelManager.ContainsFact(Fact.ArchersStartFire));
        // With the strong fire fact set, the melt event puts the ice sword in the inventory.
        LevelManager.SetFact(Fact.BonfireStrongFire);
        ice.SendMessage("MeltedAnimationEvent"); // the melt animation's event
        Assert.True(SceneManager.inventory.Contains(ItemName.ICE_SWORD));
        // Once the bat has landed, the opponent is found within 3 s; after the dialog and 2 s
        // more, both VampireSlayer and the declared OrcsArmyAttacked are opened.
        LevelManager.SetFact(Fact.BatLanded);
        Play.Seconds(3);
        Assert.True(LevelManager.ContainsFact(Fact.OpponentFounded));
        Play.ContinueDialog();
        Play.Seconds(2);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.VampireSlayer]);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.OrcsArmyAttacked]);
    }

    [Fact]
    public void GiantDropsTheChickenWhichLandsThenAStoneOnTheChaseKillsTheRider()
    {
        ChickenController chicken = null;
        Load(Level.Giant, () =>
        {
            Place<Giant>("Giant");
            chicken = Scenes.Make<ChickenController>("Chicken", typeof(Rigidbody2D), typeof(BoxCollider2D));
            Scenes.Wire(chicken, 2);
            // The chicken is wired with no rider and made kinematic; the level start is expected
            // to turn kinematic off.
            chicken.rider = null;
            chicken.GetComponent<Rigidbody2D>().isKinematic = true;
            Scenes.Make<IntroLevel7>("IntroLevel7");
        });
        Assert.Equal(Level.Giant, Singleton<LevelManager>.Instance.levelModel.name);
        Assert.False(chicken.GetComponent<Rigidbody2D>().isKinematic);
        var ground = Scenes.Make<BoxCollider2D>("Ground");
        ground.gameObject.layer = LayerMask.NameToLayer("Ground");
        // A contact with an object on the Ground layer makes the chicken kinematic again.
        chicken.SendMessage("OnCollisionEnter2D", new Collision2D(ground)); // the physics engine's landing contact
        Assert.True(chicken.GetComponent<Rigidbody2D>().isKinematic);
        // Mounting and then a ChaseStone trigger leave the chicken with no rider, and within 5 s
        // OutOfBounds is opened.
        SceneManager.viking.GetComponent<MountAbility>().On(chicken);
        chicken.SendMessage("OnTriggerEnter2D", Scenes.Make<BoxCollider2D>("Stone", typeof(ChaseStone))); // the stone's trigger
        Assert.Null(chicken.rider);
        Play.Seconds(5);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.OutOfBounds]);
    }
}
