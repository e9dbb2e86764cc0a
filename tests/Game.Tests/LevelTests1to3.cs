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
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = at;
        before(go);
        return (T)Scenes.Fill(typeof(T), go.AddComponent<T>());
    }

    // Sound clips as the inspector holds them (Scenes.Fill skips this class: it has no parameterless constructor).
    static void Clips(Component sound)
    {
        for (var t = sound.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                if (f.FieldType == typeof(VolumedAudioClip)) f.SetValue(sound, new VolumedAudioClip(null, 1f));
    }

    // The viking as the level scenes hold him, with the parts his scripts look up.
    static VikingControl Viking(Vector3 at)
    {
        var go = new GameObject("Viking");
        go.SetActive(false);
        go.tag = "Player";
        go.transform.position = at;
        foreach (var n in new[] { "down", "forward", "backward" })
        {
            var c = new GameObject(n, typeof(BoxCollider2D), typeof(CollideCheckTrigger));
            c.transform.SetParent(go.transform);
        }
        new GameObject("Hand", typeof(HandMarker)).transform.SetParent(go.transform);
        foreach (var t in new[] { typeof(Animator), typeof(AudioSource), typeof(HingeJoint2D), typeof(HingeJoint2D), typeof(LadderControl), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(FacingFlipper), typeof(Move), typeof(VikingJump), typeof(AntiSlope),
            typeof(ActivateObject), typeof(MountAbility), typeof(MoveToTarget), typeof(Character), typeof(VikingMovingMode), typeof(VikingAnimation), typeof(VikingSound),
            typeof(GroundCheck), typeof(RopeControl), typeof(SimpleRopeControl), typeof(JumpMushroomsControl), typeof(VikingRevival), typeof(TalkingCharacter), typeof(AIController), typeof(VikingDeath), typeof(PlayerInventory), typeof(VikingControl) })
            Scenes.Fill(t, go.AddComponent(t));
        var inventory = go.GetComponent<PlayerInventory>();
        foreach (var hand in new[] { "itemHandle", "itemLeftHandle" })
        {
            var handle = new GameObject(hand);
            handle.transform.SetParent(go.transform);
            new GameObject("ItemMesh", typeof(MeshFilter)).transform.SetParent(handle.transform);
            Scenes.Set(inventory, hand, handle);
        }
        Clips(go.GetComponent<VikingSound>());
        return go.GetComponent<VikingControl>();
    }

    static void Scene(string scene, Action build)
    {
        UnityEngine.SceneManagement.SceneManager.SceneBuilder = name =>
        {
            Scenes.Build(name);
            if (name != scene) return;
            new GameObject("GesturePosition");
            Scenes.Make<Camera>("UICamera");
            Scenes.Make<LevelBoundsMarker>("LevelBounds", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(1000, 1000);
            Resources.Load<GameObject>("UI/SampleItem").AddComponent<RectTransform>();
            if (UIManager.Instance.Pointer.GetComponent<Follow>() == null) UIManager.Instance.Pointer.gameObject.AddComponent<Follow>();
            var answer = Resources.Load<GameObject>("UI/Answer");
            if (answer.GetComponent<DialogAnswer>() == null) Scenes.Wire(answer.AddComponent<CanvasGroup>().gameObject.AddComponent<DialogAnswer>(), 1);
            Bubble<DialogTextBubble>("Cloud_Lev_1_Text"); Bubble<DialogTextBubble>("V_Text"); Bubble<DialogAnswersBubble>("V_Answer");
            foreach (var icon in UnityEngine.Object.FindObjectsOfType<StatusPanelIcon>()) Scenes.Wire(icon, 1);
            build();
        };
    }

    static GameObject Marker(string name, string tag, Vector3 at)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        return go;
    }

    // The dialog bubble prefabs as the game's Resources hold them: an animator, a text container and their text or answer root.
    static void Bubble<T>(string name) where T : DialogBubble
    {
        var go = Resources.Load<GameObject>("Dialogs/Bubbles/" + name);
        if (go.GetComponent<T>() != null) return;
        go.AddComponent<Animator>();
        var bubble = go.AddComponent<T>();
        Scenes.Wire(bubble, 1, "text", "textContainer");
        if (bubble is DialogAnswersBubble) Scenes.Set(bubble, "answersRoot", new GameObject("Answers").transform);
        bubble.animator = go.GetComponent<Animator>();
    }

    // The bubbles' opening or closing animations end, as the animator would report them.
    static void Bubbles<T>() where T : StateMachineBehaviour
    {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<DialogBubble>())
            b.animator.GetBehaviour<T>().OnStateExit(b.animator, default, 0);
        Play.Seconds(1);
    }

    // Taps the dialog on: the bubbles open, the tap skips the text, the bubbles close.
    static void Continue()
    {
        Bubbles<CloudOpening>(); Bubbles<CloudOpening>();
        DialogManager.OnContinue();
        Play.Seconds(1);
        Bubbles<CloudClosing>(); Bubbles<CloudClosing>();
    }

    // Clicks the dialog answer that holds the text, as the player's tap on its button does.
    static void Answer(string text)
    {
        Bubbles<CloudOpening>(); Bubbles<CloudOpening>();
        var answer = UnityEngine.Object.FindObjectsOfType<DialogAnswer>().First(a => a.GetComponentInChildren<UnityEngine.UI.Text>().text.Contains(text));
        answer.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
        Play.Seconds(1);
        Bubbles<CloudClosing>(); Bubbles<CloudClosing>();
    }

    [Fact]
    public void TarRedKnightFightEndsInKilledByRedKnight()
    {
        Play.Start();
        Scene("Level1", () =>
        {
            Viking(Vector3.zero).gameObject.SetActive(true);
            Marker("KnightKettleCheckpoint", "NPCCheckpoints", new Vector3(1, 0, 0));
            Marker("KnightWaitCheckpoint", "NPCCheckpoints", new Vector3(1, 0, 0));
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(UnityEngine.UI.RawImage));
            var knight = Place<RedKnight>("RedKnight", new Vector3(1, 0, 0), go =>
            {
                go.AddComponent<Animator>(); go.AddComponent<Rigidbody2D>();
                new GameObject("VisionArea").transform.SetParent(go.transform);
            });
            knight.bodyRoot = new GameObject("Body"); knight.swordRoot = new GameObject("Sword");
            knight.groundCheckDown = new GameObject("down", typeof(BoxCollider2D), typeof(CollideCheckTrigger)).GetComponent<CollideCheckTrigger>();
            knight.gameObject.SetActive(true);
            Scenes.Make<BeforeBattle>("BeforeBattle").fightPosition = Scenes.Make<StayPoint>("FightPoint");
            Scenes.Make<DialogLevel1>("Dialog");
        });
        Program.Command("click Start");
        Play.Seconds(5);
        GameObject.Find("BeforeBattle").SendMessage("OnTriggerEnter2D", SceneManager.viking.GetComponent<Collider2D>());
        Play.Seconds(5);
        Answer("challenges");
        Play.Seconds(2);
        // The animator reaches the battle stance, then the knight's attack animation event strikes.
        SceneManager.viking.GetComponent<Animator>().GetBehaviour<BattleStanceIdle>().OnStateEnter(SceneManager.viking.GetComponent<Animator>(), default, 0);
        Play.Seconds(1);
        GameObject.Find("RedKnight").SendMessage("AttackAnimationEvent");
        Play.Seconds(5);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByRedKnight]);
    }

    static FlowerDragon Dragon(Vector3 at)
    {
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
        Singleton<GameDataManager>.Instance.gameState.levelSessionDeclaredTriggers[TriggerName.FlowerDragon] = StoryEventName.SparedDragon;
        Scene("Level2", () =>
        {
            Viking(Vector3.zero).gameObject.SetActive(true);
            Dragon(new Vector3(2, 0, 0));
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(UnityEngine.UI.RawImage));
            Scenes.Make<DialogLevel2>("Dialog");
        });
        Singleton<LevelManager>.Instance.RunLevel(global::Level.Lava, null, false);
        Play.Seconds(5);
        Assert.True(SceneManager.inventory.Contains(ItemName.HORN));
        var dragon = UnityEngine.Object.FindObjectOfType<FlowerDragon>();
        dragon.Activate();
        Play.Seconds(1);
        Continue();
        Assert.True(LevelManager.ContainsFact(Fact.DragonIntroduced));
        dragon.Activate();
        Play.Seconds(1);
        // The viking's horn animation starts, then the dragon's animator enters the awake state.
        SceneManager.viking.SendMessage("ItemUseStartedAnimationEvent", ItemName.HORN);
        dragon.GetComponent<Animator>().GetBehaviour<DragonWakedUp>().OnStateEnter(dragon.GetComponent<Animator>(), default, 0);
        Play.Seconds(5);
        SceneManager.inventory.Pick(new Item(ItemName.RED_KNIGHT_SWORD), false);
        dragon.Activate();
        Play.Seconds(1);
        Continue();
        Answer("spares");
        Play.Seconds(2);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.SparedDragon]);
    }

    [Fact]
    public void MushroomsBeesScareTheGreenKnightVar2AndHisFightEndsInVariation2()
    {
        Play.Start();
        Scene("Level3", () =>
        {
            Viking(Vector3.zero).gameObject.SetActive(true);
            var folder = Scenes.Make<Animator>("GreenKnightFolderVar2");
            var knight = Place<GreenKnightVar2>("GreenKnight", new Vector3(1, 0, 0), go => { go.AddComponent<Animator>(); go.AddComponent<AudioSource>(); go.AddComponent<GreenKnightSound>(); });
            knight.transform.SetParent(folder.transform);
            Clips(knight.GetComponent<GreenKnightSound>());
            knight.challengePoint = Scenes.Make<StayPoint>("ChallengePoint");
            knight.gameObject.SetActive(true);
            Scenes.Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(UnityEngine.UI.RawImage));
            Scenes.Make<DialogLevel3>("Dialog");
        });
        Singleton<LevelManager>.Instance.RunLevel(global::Level.Mushrooms, null, false);
        Play.Seconds(5);
        Continue();
        var knight = UnityEngine.Object.FindObjectOfType<GreenKnightVar2>();
        knight.Frighten();
        Play.Seconds(1);
        knight.FinishRun();
        SceneManager.inventory.Pick(new Item(ItemName.RED_KNIGHT_SWORD), false);
        knight.Activate();
        Play.Seconds(1);
        Answer("attacks");
        Play.Seconds(2);
        knight.KillAnimationEvent();
        Play.Seconds(5);
        Assert.True(LevelManager.ContainsFact(Fact.KnightNotOnStart));
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.KilledByGreenKnightInFightVariation2]);
        Assert.True(Singleton<GameDataManager>.Instance.gameState.storyEventsOpened[StoryEventName.EggNotFound]);
    }
}
