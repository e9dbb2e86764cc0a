/*
 * Plays one story branch in each of levels 1–3 and checks which story event or fact the game
 * records at the end. Every test starts the game and installs a scene builder whose after callback
 * places the level's objects once the scene is built. It then enters the level, by clicking Start
 * or by calling RunLevel directly. From there the test fires by hand what physics and animation
 * clips would send: trigger and collision messages, animation events and state exits. Place and
 * Dragon build components on inactive objects, so their parts and references are ready before they
 * wake. Answer steps the dialog bubbles open, clicks and closes them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Levels 1-3: each level's objects placed as its scene would hold them, run through the engine loop.
public class LevelTests1to3
{
    // An object created inactive, as a scene holds it before its Awake: its parts, then the component.
    static T Place<T>(string name, Vector3 at, Action<GameObject> before) where T : Component
    {
        // Inactive so that adding T does not wake it before its required parts exist; the caller
        // must activate it after setting any references.
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = at;
        before(go);
        // Scenes.Fill gives T its scene defaults; the cast restores T from the returned component.
        return (T)Scenes.Fill(typeof(T), go.AddComponent<T>());
    }

    /// <summary>
    /// Stays active at once and holds only a name, tag and position.
    /// </summary>
    static GameObject Marker(string name, string tag, Vector3 at)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        return go;
    }

    // Clicks the dialog answer that holds the text, as the player's tap on its button does.
    static void Answer(string text)
    {
        // Two opening exits of one second each bring up the answers before the click.
        Play.Bubbles<CloudOpening>(); Play.Bubbles<CloudOpening>();
        // Matches by substring, so a short word such as "challenges" picks the answer; First
        // throws if no answer contains it.
        var answer = UnityEngine.Object.FindObjectsOfType<DialogAnswer>().First(a => a.GetComponentInChildren<UnityEngine.UI.Text>().text.Contains(text));
        answer.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
        // One second for the answer to take effect, then two closing exits.
        Play.Seconds(1);
        Play.Bubbles<CloudClosing>(); Play.Bubbles<CloudClosing>();
    }

    [Fact]
    public void TarRedKnightFightEndsInKilledByRedKnight()
    {
        Play.Start();
        Play.Scene("Level1", after: () =>
        {
            // Both checkpoints sit where the knight stands, tagged so they can be found by tag.
            Marker("KnightKettleCheckpoint", "NPCCheckpoints", new Vector3(1, 0, 0));
            Marker("KnightWaitCheckpoint", "NPCCheckpoints", new Vector3(1, 0, 0));
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(UnityEngine.UI.RawImage));
            // Animator, Rigidbody2D and a VisionArea child are added while the knight is inactive,
            // before his Awake can look for them.
            var knight = Place<RedKnight>("RedKnight", new Vector3(1, 0, 0), go =>
            {
                go.AddComponent<Animator>(); go.AddComponent<Rigidbody2D>();
                new GameObject("VisionArea").transform.SetParent(go.transform);
            });
            // Body, sword and ground check are assigned before activation for the same reason.
            knight.bodyRoot = new GameObject("Body"); knight.swordRoot = new GameObject("Sword");
            knight.groundCheckDown = new GameObject("down", typeof(BoxCollider2D), typeof(CollideCheckTrigger)).GetComponent<CollideCheckTrigger>();
            knight.gameObject.SetActive(true);
            Scenes.Make<BeforeBattle>("BeforeBattle").fightPosition = Scenes.Make<StayPoint>("FightPoint");
            Scenes.Make<DialogLevel1>("Dialog");
        });
        Program.Command("click Start");
        Play.Seconds(5);
        // Sent by hand as the physics contact with the viking's collider would be, which starts
        // the pre-battle dialog.
        GameObject.Find("BeforeBattle").SendMessage("OnTriggerEnter2D", SceneManager.viking.GetComponent<Collider2D>());
        Play.Seconds(5);
        Answer("challenges");
        Play.Seconds(2);
        // The animator reaches the battle stance, then the knight's attack animation event strikes.
        SceneManager.viking.GetComponent<Animator>().GetBehaviour<BattleStanceIdle>().OnStateEnter(SceneManager.viking.GetComponent<Animator>(), default, 0);
        Play.Seconds(1);
        // The attack animation event is where the hit lands; sending it ends the fight.
        GameObject.Find("RedKnight").SendMessage("AttackAnimationEvent");
        Play.Seconds(5);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight]);
    }

    static FlowerDragon Dragon(Vector3 at)
    {
        // The dragon's parts are added before it wakes, and its two stay points are assigned
        // before activation.
        var dragon = Place<FlowerDragon>("FlowerDragon", at, go => { go.AddComponent<Animator>(); go.AddComponent<AudioSource>(); go.AddComponent<DragonSound>(); });
        dragon.actionPoint = Scenes.Make<StayPoint>("DragonActionPoint");
        dragon.goAwayPoint = Scenes.Make<StayPoint>("DragonGoAwayPoint");
        dragon.gameObject.SetActive(true);
        return dragon;
    }

    [Fact]
    public void LavaHornWakesTheDragonAndSparingItOpensSparedDragon()
    {
        Play.Start();
        // Declared before the scene loads, so the level session already holds SparedDragon as the
        // dragon's outcome; the final check confirms it opened.
        Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[TriggerName.FlowerDragon] = StoryEventName.SparedDragon;
        Play.Scene("Level2", after: () =>
        {
            Dragon(new Vector3(2, 0, 0));
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(UnityEngine.UI.RawImage));
            Scenes.Make<DialogLevel2>("Dialog");
        });
        Singleton<LevelManager>.Instance.RunLevel(global::Level.Lava, null, false);
        Play.Seconds(5);
        // The test expects the horn to be held once the level has run its start.
        Assert.True(SceneManager.inventory.Contains(ItemName.HORN));
        var dragon = UnityEngine.Object.FindObjectOfType<FlowerDragon>();
        // The first activation introduces the dragon; ContinueDialog taps through it, which sets
        // DragonIntroduced.
        dragon.Activate();
        Play.Seconds(1);
        Play.ContinueDialog();
        Assert.True(LevelManager.ContainsFact(Fact.DragonIntroduced));
        dragon.Activate();
        Play.Seconds(1);
        // The viking's horn animation starts, then the dragon's animator enters the awake state.
        SceneManager.viking.SendMessage("ItemUseStartedAnimationEvent", ItemName.HORN);
        dragon.GetComponent<Animator>().GetBehaviour<DragonWakedUp>().OnStateEnter(dragon.GetComponent<Animator>(), default, 0);
        Play.Seconds(5);
        // The sword is picked with false for Pick's second argument before the next talk; the
        // branch that offers sparing follows.
        SceneManager.inventory.Pick(new Item(ItemName.RED_KNIGHT_SWORD), false);
        dragon.Activate();
        Play.Seconds(1);
        Play.ContinueDialog();
        Answer("spares");
        Play.Seconds(2);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.SparedDragon]);
    }

    [Fact]
    public void MushroomsBeesScareTheGreenKnightVar2AndHisFightEndsInVariation2()
    {
        Play.Start();
        Play.Scene("Level3", after: () =>
        {
            // The knight is parented under this animator object after placement.
            var folder = Scenes.Make<Animator>("GreenKnightFolderVar2");
            var knight = Place<GreenKnightVar2>("GreenKnight", new Vector3(1, 0, 0), go => { go.AddComponent<Animator>(); go.AddComponent<AudioSource>(); go.AddComponent<GreenKnightSound>(); });
            knight.transform.SetParent(folder.transform);
            // GreenKnightSound was added by the before callback without defaults, so it is filled
            // here.
            Scenes.Fill(typeof(GreenKnightSound), knight.GetComponent<GreenKnightSound>());
            knight.challengePoint = Scenes.Make<StayPoint>("ChallengePoint");
            knight.gameObject.SetActive(true);
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(UnityEngine.UI.RawImage));
            Scenes.Make<DialogLevel3>("Dialog");
        });
        Singleton<LevelManager>.Instance.RunLevel(global::Level.Mushrooms, null, false);
        Play.Seconds(5);
        Play.ContinueDialog();
        var knight = UnityEngine.Object.FindObjectOfType<GreenKnightVar2>();
        // Frighten starts his run and FinishRun ends it, leaving him away from his start.
        knight.Frighten();
        Play.Seconds(1);
        knight.FinishRun();
        SceneManager.inventory.Pick(new Item(ItemName.RED_KNIGHT_SWORD), false);
        knight.Activate();
        Play.Seconds(1);
        Answer("attacks");
        Play.Seconds(2);
        // His kill animation event ends the fight; the facts and both story events are checked
        // after five seconds.
        knight.KillAnimationEvent();
        Play.Seconds(5);
        Assert.True(LevelManager.ContainsFact(Fact.KnightNotOnStart));
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByGreenKnightInFightVariation2]);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.EggNotFound]);
    }

    [Fact]
    public void TarTreeCutWithTheAxeSetsSigurdCuttedTreeAndDropsRagnarWhoWakesFollowing()
    {
        Play.Start();
        // Captured from inside the scene builder so the test can reach them after the scene loads.
        GameObject place = null, icon = null;
        Play.Scene("Level1", after: () =>
        {
            // Ragnar's perch is held still by a kinematic body, with its circle collider off until
            // the tree falls.
            place = Place<RagnarPlaceOnTree>("RagnarPlaceOnTree", new Vector3(1, 4, 0), go => { go.AddComponent<Rigidbody2D>().isKinematic = true; go.AddComponent<CircleCollider2D>().enabled = false; }).gameObject;
            place.SetActive(true);
            var tree = Place<CutDownTheTree>("Tree", new Vector3(1, 0, 0), go => { go.AddComponent<Animator>(); go.AddComponent<AudioSource>(); go.AddComponent<BoxCollider2D>(); });
            tree.gameObject.SetActive(true);
            var handler = Scenes.Make<ActivatableActionsHandler>("AxeActionsHandler");
            handler.transform.position = new Vector3(1, 0, 0);
            // The action icon is placed on layer 8 as a child of the axe handler, with a collider
            // to receive the tap.
            var action = Place<ActionCutTreeWithAxe>("CutTreeWithAxe", new Vector3(1, 0, 0), go => { go.layer = 8; go.AddComponent<BoxCollider2D>(); go.transform.SetParent(handler.transform); });
            action.treeScript = tree;
            (icon = action.gameObject).SetActive(true);
        });
        Program.Command("click Start");
        Play.Seconds(5);
        // After the start, Ragnar is parented to the perch and not following.
        Assert.Same(place.transform, SceneManager.ragnar.transform.parent);
        Assert.False(SceneManager.ragnar.following);
        SceneManager.inventory.Pick(new Item(ItemName.AXE), false);
        Play.Seconds(3);
        // Taps the icon's own screen point, so the viking, holding the axe, cuts the tree.
        Input.Tap(SceneManager.mainCamera.GetComponent<Camera>().WorldToScreenPoint(icon.transform.position));
        Play.Seconds(2);
        Assert.True(LevelManager.ContainsFact(Fact.SigurdCuttedTree));
        // Cutting releases the perch: it is no longer kinematic and can fall.
        Assert.False(place.GetComponent<Rigidbody2D>().isKinematic);
        // Ragnar lands on the ground (the physics engine's contact), then his crash animation ends.
        var ground = new GameObject("Ground", typeof(BoxCollider2D)) { layer = LayerMask.NameToLayer("Ground") };
        place.SendMessage("OnCollisionEnter2D", new Collision2D(ground.GetComponent<Collider2D>()));
        var animator = SceneManager.ragnar.GetComponent<Animator>();
        animator.GetBehaviour<RagnarCrash>().OnStateExit(animator, default, 0);
        Play.Seconds(1);
        // After the crash ends, Ragnar is unparented from the perch and follows Sigurd.
        Assert.Null(SceneManager.ragnar.transform.parent);
        Assert.True(SceneManager.ragnar.following);
    }
}
