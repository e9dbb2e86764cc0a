// Builds, as the scenes would hold them, the objects of each scene: the scenes themselves are not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Makes scene contents in code. Build picks a builder by scene name, and Make, Fill, Wire and
/// Child give each new component the serialized values and child objects that a scene file would
/// hold.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Instance fields of any visibility. Fill, Wire and Set add DeclaredOnly and walk the base
    /// types themselves, so private fields declared on base classes are reached too.
    /// </summary>
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // What the prefabs that the game loads from Resources would hold (the art itself is blank).
    public static void Prefabs()
    {
        var items = Resources.Load<GameObject>("UI/ItemMeshes/ItemsPrefab");
        // Each ItemName gets a child with a MeshFilter under the items prefab. The child is named
        // by the member's string value or, when it has none, by the member's name.
        foreach (ItemName item in Enum.GetValues(typeof(ItemName)))
        {
            var name = item.GetStringValue() ?? item.ToString();
            // A child of that name that already exists is kept, so repeated calls add no
            // duplicates here.
            if (items.transform.Find(name) != null) continue;
            var mesh = new GameObject(name, typeof(MeshFilter));
            mesh.transform.SetParent(items.transform);
        }
        foreach (var path in new[] { "Characters/Player/PlayerThought", "Characters/Player/PlayerThought_Black" })
        {
            // Both thought-cloud prefabs get Follow, an Animator and a "Thoughts" child that
            // carries ThoughtContainerMarker.
            var cloud = Resources.Load<GameObject>(path);
            cloud.AddComponent<Follow>();
            cloud.AddComponent<Animator>();
            new GameObject("Thoughts", typeof(ThoughtContainerMarker)).transform.SetParent(cloud.transform);
        }
        var sample = Resources.Load<GameObject>("UI/SampleItem");
        // SampleItem becomes a 100 by 100 button with an icon child and a counter child.
        sample.AddComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        sample.AddComponent<Button>();
        new GameObject("ItemIcon", typeof(Image)).transform.SetParent(sample.transform);
        new GameObject("ItemCounter", typeof(Text)).transform.SetParent(sample.transform);
        var pointer = Resources.Load<GameObject>("UI/TapPositionPointer/TapPositionPointer");
        pointer.AddComponent<RectTransform>();
        pointer.AddComponent<Animator>();
        pointer.AddComponent<TapPositionPointerUI>();
        Bubble<DialogTextBubble>("Dialogs/Bubbles/Cloud_Lev_1_Text");
        Bubble<DialogTextBubble>("Dialogs/Bubbles/V_Text");
        Bubble<DialogAnswersBubble>("Dialogs/Bubbles/V_Answer");
        var die = Resources.Load<GameObject>("UI/StartText/DieText");
        ((DieText)Fill(typeof(DieText), die.AddComponent<DieText>())).animator = die.AddComponent<Animator>();
        var answer = Resources.Load<GameObject>("UI/Answer");
        answer.AddComponent<CanvasGroup>();
        // The answer prefab gets a CanvasGroup, and its DialogAnswer gets one level of child
        // objects for its empty references.
        Wire((Component)Fill(typeof(DialogAnswer), answer.AddComponent<DialogAnswer>()), 1);
        // Each type in GameAgent's assembly that is declared with [Prefab] is added and filled on
        // the prefab at that path, unless the prefab already holds it. A type with several such
        // attributes goes onto each of those prefabs.
        foreach (var type in typeof(GameAgent).Assembly.GetTypes())
            foreach (PrefabAttribute prefab in type.GetCustomAttributes(typeof(PrefabAttribute), false))
            {
                var go = Resources.Load<GameObject>(prefab.Name);
                if (go.GetComponent(type) == null) Fill(type, go.AddComponent(type));
            }
        // Comes after the [Prefab] loop and fetches, rather than adds, the AudioManager component,
        // so that component must already be on the prefab.
        Resources.Load<GameObject>("AudioManager").GetComponent<AudioManager>().audioMixer = new UnityEngine.Audio.AudioMixer();
    }

    // A dialog bubble prefab: its animator, text and text container.
    static void Bubble<T>(string path) where T : DialogBubble
    {
        // The Animator goes on before the bubble, so the bubble's animator field can point at it
        // once Fill has run.
        var go = Resources.Load<GameObject>(path);
        go.AddComponent<Animator>();
        var bubble = (T)Fill(typeof(T), go.AddComponent<T>());
        bubble.animator = go.GetComponent<Animator>();
        // Only the text and textContainer references get child objects.
        Wire(bubble, 1, "text", "textContainer");
        // Runs after Wire, so the container exists. An answers bubble places its answers under the
        // same container as its text.
        if (bubble is DialogAnswersBubble) Set(bubble, "answersRoot", bubble.textContainer.transform);
    }

    public static void Build(string scene)
    {
        // TitleScreen gets the title builder, Map and Editor the shared minimum, and every other
        // name a level. A name that matches no Level also builds a level, and the Tavern's alone
        // is built without Archie.
        if (scene == Level.TitleScreen.GetStringValue()) BuildTitle();
        else if (scene == Level.Map.GetStringValue() || scene == Level.Editor.GetStringValue()) BuildCommon();
        else BuildLevel(scene != Level.Tavern.GetStringValue());
    }

    // The title scene: its logic, video player, logo, confirmation panel, music and buttons.
    public static TitleScreenLogic BuildTitle()
    {
        Make<APIInitializationManager>("APIInitializationManager");
        // Only the loading screen and confirmation panel are wired. Because names are given,
        // Panels does not run.
        var ui = BuildUI("m_loadingScreen", "m_confirmationPanel");
        var logic = Make<TitleScreenLogic>("TitleScreenLogic");
        // The AudioSource and RawImage are added and filled before the VideoPlayer, and the
        // VideoPlayer is what is returned.
        logic.videoPlayer = Make<VideoPlayer>("VideoPlayer", typeof(AudioSource), typeof(RawImage));
        logic.logo = Make<LogoScreen>("LogoScreen", typeof(Animation));
        // Set reaches the logo's animation field by name, whatever its visibility.
        Set(logic.logo, "animation", logic.logo.GetComponent<Animation>());
        logic.music = Make<AudioSource>("Music");
        logic.quitButton = Button("Quit", logic.QuiteGame).gameObject;
        logic.confirmationPanel = ui.ConfirmationPanel;
        // The value is boxed so reflection can write into it, and the cast stores the changed
        // value back. For a struct, writing a field of a fetched copy would be lost.
        object videoPath = logic.videoPath;
        Set(videoPath, "defaultValue", "Movies/Intro");
        logic.videoPath = (LocalizedString)videoPath;
        Button("Start", logic.StartGame);
        Button("ResetProgress", logic.ResetGame);
        Button("ResetAchievements", logic.ResetAchievements);
        Button("Intro", logic.PlayIntro);
        // GameAgent is made last in each builder, once the scene's other objects exist.
        Make<GameAgent>("GameAgent");
        return logic;
    }

    // What the map's and the save editor's code looks up: GameAgent, the camera, the loading screen and the confirmation panel.
    public static UIManager BuildCommon()
    {
        // The map and editor camera carries the same looping music source as a level's.
        GameCamera();
        var ui = BuildUI("m_loadingScreen", "m_confirmationPanel");
        Make<GameAgent>("GameAgent");
        return ui;
    }

    // A level scene (and the Tavern): the hero, the level's bounds and what the UI holds there;
    // a level also holds Archie, who walks in when the story told is not the one played.
    public static UIManager BuildLevel(bool withArchie = true)
    {
        // BuildLevel is called with false only for the Tavern, so Archie and his locations are not
        // made there.
        if (withArchie) Archie();
        new GameObject("UICamera", typeof(Camera));
        new GameObject("GesturePosition");
        // A 200 by 100 box at the origin, where the viking is placed.
        new GameObject("LevelBounds", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(200, 100);
        var viking = Viking(Vector3.zero);
        // Ragnar starts one unit left of and two units above the viking, and follows the viking's
        // object.
        Ragnar(new Vector3(-1, 2, 0)).followTarget = viking;
        // CameraFollow goes onto the game camera only after the viking and Ragnar exist.
        Fill(typeof(CameraFollow), GameCamera().gameObject.AddComponent<CameraFollow>());
        // With no panel names given, every empty reference of the UIManager is wired and Panels
        // runs.
        var ui = BuildUI();
        ui.UIMainCanvas.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        ui.InventoryPanel.name = "InventoryPanel";
        ui.Pointer.AddComponent<Follow>();
        ui.Pointer.AddComponent<Animator>();
        // The pointer gets empty From, To and TapCircle children.
        foreach (var part in new[] { "From", "To", "TapCircle" }) new GameObject(part).transform.SetParent(ui.Pointer.transform);
        Make<GameAgent>("GameAgent");
        return ui;
    }

    // The scene's camera, holding the level's music.
    static Camera GameCamera()
    {
        var camera = Make<Camera>("GameCamera");
        // Tagged MainCamera. Its AudioSource loops a blank clip.
        camera.tag = "MainCamera";
        var music = camera.gameObject.AddComponent<AudioSource>();
        music.clip = new AudioClip();
        music.loop = true;
        return camera;
    }

    // Archie with his animated body, a voice, and a dialogue spot for each fail (Fail.NONE is where he waits).
    public static global::Archie Archie()
    {
        var spots = new GameObject("ArchieLocations");
        // The locations object stays inactive while its spots are added, so its components wake
        // only once every spot exists with its fail set. There is one spot per Fail member, named
        // after it.
        spots.SetActive(false);
        spots.AddComponent<ArchieLocationManager>();
        foreach (Fail fail in Enum.GetValues(typeof(Fail)))
        {
            var spot = new GameObject(fail.ToString(), typeof(ArchieDialogueLocation));
            spot.transform.SetParent(spots.transform);
            spot.GetComponent<ArchieDialogueLocation>().fail = fail;
        }
        spots.SetActive(true);
        var go = new GameObject("Archie", typeof(AudioSource));
        // The same holds for Archie: his body child with its Animator and his single filled fail
        // sound are in place before the object is activated.
        go.SetActive(false);
        new GameObject("Archie", typeof(Animator)).transform.SetParent(go.transform);
        var archie = (global::Archie)Fill(typeof(global::Archie), go.AddComponent<global::Archie>());
        archie.failSounds = new[] { (LocalizedAudioClip)Fill(typeof(LocalizedAudioClip), new LocalizedAudioClip()) };
        go.SetActive(true);
        return archie;
    }

    // The viking as a level scene holds it, with every part the game looks up on it.
    public static GameObject Viking(Vector3 at)
    {
        var v = new GameObject("Viking");
        // The viking stays inactive until every part and field below is set, and wakes at the end.
        v.SetActive(false);
        v.tag = "Player";
        v.transform.position = at;
        // Three trigger colliders with CollideCheckTrigger sit as children. Only "down" is moved,
        // one unit below the centre.
        foreach (var name in new[] { "down", "forward", "backward" })
        {
            var c = new GameObject(name, typeof(BoxCollider2D), typeof(CollideCheckTrigger));
            c.transform.SetParent(v.transform, false);
            c.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        v.transform.Find("down").localPosition = new Vector3(0, -1, 0);
        foreach (var name in new[] { "AntiSlopeRayCaster", "LadderHandle" }) new GameObject(name).transform.SetParent(v.transform, false);
        new GameObject("Hand", typeof(HandMarker)).transform.SetParent(v.transform, false);
        // Each component is added and filled in this order. HingeJoint2D is listed twice, so the
        // viking gets two joints.
        foreach (var t in new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(HingeJoint2D), typeof(HingeJoint2D),
            typeof(FacingFlipper), typeof(Speedometer), typeof(Move), typeof(MoveToTarget), typeof(VikingJump), typeof(AntiSlope), typeof(ActivateObject),
            typeof(MountAbility), typeof(HoldIfStuck), typeof(Character), typeof(VikingControl), typeof(AIController), typeof(VikingMovingMode),
            typeof(CharacterLayerChanger), typeof(VikingRevival), typeof(VikingAnimation), typeof(JumpMushroomsControl), typeof(GroundCheck),
            typeof(VikingDeath), typeof(VikingSound), typeof(VikingSpeachSound), typeof(RopeControl), typeof(SimpleRopeControl), typeof(LadderControl),
            typeof(PlayerInventory), typeof(ThinkingViking), typeof(TalkingCharacter), typeof(MovingPlatformPlayer) })
            Fill(t, v.AddComponent(t));
        v.GetComponent<ThinkingViking>().cloudPrefabPath = "Characters/Player/PlayerThought";
        // 1 << 8 is 256, a mask with bit 8 alone set.
        v.GetComponent<VikingControl>().isItem = 1 << 8;
        v.GetComponent<VikingControl>().smokeCloud = new GameObject("SmokeCloud");
        v.GetComponent<VikingControl>().smokeCloud.transform.SetParent(v.transform, false);
        // Two handles, each with an ItemMesh child that holds a MeshFilter. The inventory keeps
        // both handles.
        foreach (var hand in new[] { "ItemHandle", "ItemLeftHandle" })
        {
            var h = new GameObject(hand);
            h.transform.SetParent(v.transform, false);
            new GameObject("ItemMesh", typeof(MeshFilter)).transform.SetParent(h.transform, false);
        }
        v.GetComponent<PlayerInventory>().itemHandle = v.transform.Find("ItemHandle").gameObject;
        v.GetComponent<PlayerInventory>().itemLeftHandle = v.transform.Find("ItemLeftHandle").gameObject;
        // The animator field is set by name, through the base types if needed.
        Set(v.GetComponent<PlayerInventory>(), "itemCarrierAnimator", v.GetComponent<Animator>());
        v.SetActive(true);
        return v;
    }

    // Ragnar, the hero's flying companion, as every level scene holds him: he follows the viking, talks, thinks and gives hints.
    public static global::Ragnar Ragnar(Vector3 at)
    {
        var r = new GameObject("Ragnar");
        r.SetActive(false);
        r.transform.position = at;
        // The components are added and filled in this order while Ragnar is inactive. The body
        // root and acceleration are set before he wakes.
        foreach (var t in new[] { typeof(Animator), typeof(AudioSource), typeof(RagnarFacing), typeof(RagnarSound), typeof(TalkingCharacter),
            typeof(global::Ragnar), typeof(ThinkingRagnar), typeof(RagnarHints) })
            Fill(t, r.AddComponent(t));
        r.GetComponent<TalkingCharacter>().characterName = "Ragnar";
        r.GetComponent<ThinkingRagnar>().cloudPrefabPath = "Characters/Player/PlayerThought";
        var ragnar = r.GetComponent<global::Ragnar>();
        ragnar.bodyRoot = new GameObject("Body");
        ragnar.bodyRoot.transform.SetParent(r.transform, false);
        ragnar.SetAcceleration(2);
        r.SetActive(true);
        return ragnar;
    }

    /// <summary>
    /// Wires the UIManager two levels deep: its own empty references, then those of each component
    /// made for them. When names are given, only those fields of the UIManager are wired.
    /// </summary>
    public static UIManager BuildUI(params string[] panels)
    {
        var ui = Make<UIManager>("UIManager");
        Wire(ui, 2, panels);
        var confirm = ui.ConfirmationPanel;
        // The Yes and No buttons are made at the root and then moved under the panel. The panel
        // then starts hidden.
        Button("Yes", confirm.Yes).transform.SetParent(confirm.transform);
        Button("No", confirm.No).transform.SetParent(confirm.transform);
        confirm.gameObject.SetActive(false);
        var loading = ui.LoadingScreen;
        // Both loading-screen variants start hidden.
        loading.archieLoadingScreen.gameObject.SetActive(false);
        loading.valhallaLogoLoadingScreen.SetActive(false);
        // One avatar slot for each story event a level's loading screen names (two at most).
        for (int i = 0; i < 2; i++) Wire((Component)Fill(typeof(StoryEventAvatar), Child(loading.avatarsFolder.transform, "Avatar" + i).AddComponent<StoryEventAvatar>()), 1);
        // The tap-to-continue label becomes a button that calls ProceedToNextLevel.
        Clickable(loading.tapToContinueLabel, loading.ProceedToNextLevel);
        // Panels reaches every panel of the UIManager, so it runs only when all of its fields were
        // wired.
        if (panels.Length == 0) Panels(ui);
        return ui;
    }

    // The other scenes' panels: their buttons wired as the scene's onClick, the panels the game shows itself hidden.
    static void Panels(UIManager ui)
    {
        // Inactive status icons are included. Each one is wired one level.
        foreach (var icon in ui.GetComponentsInChildren<StatusPanelIcon>(true)) Wire(icon, 1);
        Wire(ui.ArchieStatusUI.avatar, 1);
        var menu = ui.MenuPanel;
        // The positions are in canvas units. The pause and sound buttons get a new sprite for each
        // of their two states.
        var pause = Clickable(menu.pauseButton, menu.Pause, new Vector2(8.3f, 4.3f)).gameObject.AddComponent<LevelMenuPauseButton>();
        pause.whenPaused = new Sprite();
        pause.whenUnpaused = new Sprite();
        // AudioManager.Instance is looked up on each click, not when the button is made.
        var sound = Clickable(menu.soundButton, () => AudioManager.Instance.MuteOrUnmuteMaster(), new Vector2(7.1f, 4.3f)).gameObject.AddComponent<LevelMenuSoundButton>();
        sound.whenMuted = new Sprite();
        sound.whenUnmuted = new Sprite();
        // The restart, map and exit buttons are optional. Exit takes the same spot as restart.
        if (menu.restartButton != null) Clickable(menu.restartButton, menu.Reset, new Vector2(5.9f, 4.3f));
        if (menu.mapButton != null) Clickable(menu.mapButton, menu.Map, new Vector2(4.7f, 4.3f));
        if (menu.exitButton != null) Clickable(menu.exitButton, menu.Exit, new Vector2(5.9f, 4.3f));
        // The background is hidden, and its settings button is made as a new child of it.
        menu.background.SetActive(false);
        Clickable(Child(menu.background.transform, "settingsButton"), menu.Settings);
        Clickable(Child(ui.SettingsPanel.transform, "closeButton"), ui.SettingsPanel.Hide);
        ui.SettingsPanel.gameObject.SetActive(false);
        ui.TitlesPanel.gameObject.SetActive(false);
        ui.TellStoryPanel.transform.Find("header").GetComponent<LocalizedText>().key = "STORY_TELL";
        ui.TellStoryPanel.transform.Find("okButtonText").GetComponent<LocalizedText>().key = "STORY_START";
        Clickable(Child(ui.TellStoryPanel.transform, "okButton"), ui.TellStoryPanel.Submit);
        Clickable(Child(ui.TellStoryPanel.transform, "cancelButton"), ui.TellStoryPanel.Cancel);
        Clickable(Child(ui.DialogUI.transform, "emptyAreaButton"), ui.DialogUI.EmptyClick);
        Clickable(Child(ui.DialogUI.transform, "skipButton"), ui.DialogUI.Skip);
        // The button gets no listener at first. The FeedbackButton is added next, and its Feedback
        // method is added as the listener once the component exists.
        var feedbackButton = Clickable(ui.feedbackButton, null, new Vector2(-8.3f, 4.3f));
        var feedback = ui.feedbackButton.AddComponent<FeedbackButton>();
        feedback.url = "mailto:feedback@example.com"; // the scene's address is not known: a placeholder
        feedbackButton.onClick.AddListener(feedback.Feedback);
    }

    /// <summary>
    /// The new child keeps its local placement under the parent.
    /// </summary>
    static GameObject Child(Transform parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    // A button over its own small rect of the UI camera's view (the canvas' units), clicked by `click NAME`.
    static Button Clickable(GameObject go, UnityAction onClick, Vector2 at = default)
    {
        // A button one canvas unit square, placed at the given point (the origin by default), with
        // an Image to catch the click.
        go.AddComponent<RectTransform>().sizeDelta = Vector2.one;
        go.transform.position = at;
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The extra types are added and filled first and the main type last. Only the main component
    /// is returned.
    /// </summary>
    public static T Make<T>(string name, params Type[] more) where T : Component
    {
        var go = new GameObject(name);
        foreach (var t in more) Fill(t, go.AddComponent(t));
        return (T)Fill(typeof(T), go.AddComponent(typeof(T)));
    }

    /// <summary>
    /// A button with an Image on a new root object, calling onClick when clicked.
    /// </summary>
    public static Button Button(string name, UnityAction onClick)
    {
        var button = Make<Button>(name, typeof(Image));
        button.onClick.AddListener(onClick);
        return button;
    }

    // The values a scene gives serialized fields: empty strings, arrays and lists, [Serializable] objects and structs,
    // and a blank clip for a sound and in a list of sounds (VolumedAudioClip has no parameterless constructor).
    public static object Fill(Type type, object target)
    {
        // Walks the type and its bases, stopping at the first engine type, so inherited game
        // fields are filled but the engine's own are not.
        for (var t = type; t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                // Skips fields a scene would not serialize: those neither public nor marked
                // [SerializeField], those marked [NonSerialized], and readonly ones.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly) continue;
                var ft = f.FieldType;
                // Serializable non-enum structs of the game's assembly are filled recursively. The
                // boxed copy is filled and written back, because a struct never tests as null
                // below.
                if (ft.IsValueType && ft.IsSerializable && !ft.IsEnum && ft.Assembly == typeof(LocalizedString).Assembly) f.SetValue(target, Fill(ft, f.GetValue(target)));
                // Any value that is already set is left alone, so Fill never overwrites a value.
                if (f.GetValue(target) != null) continue;
                // A string gets "", an array gets length 0, a list of sounds gets one blank clip,
                // and any other List gets an empty list.
                if (ft == typeof(string)) f.SetValue(target, "");
                else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft == typeof(List<VolumedAudioClip>)) f.SetValue(target, new List<VolumedAudioClip> { new VolumedAudioClip(new AudioClip()) });
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                else if (ft == typeof(VolumedAudioClip)) f.SetValue(target, new VolumedAudioClip(null));
                else if (ft.IsClass && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null && ft != type)
                    f.SetValue(target, Fill(ft, Activator.CreateInstance(ft)));
            }
        return target;
    }

    // Wires each empty reference to a panel or object as the scene's inspector would: a child holding it.
    public static void Wire(Component owner, int depth, params string[] only)
    {
        // Depth 0 wires nothing. Each nested call lowers the depth by one.
        if (depth <= 0) return;
        for (var t = owner.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
            {
                // Only empty fields are wired. Equals(null) also catches engine objects that
                // report themselves as null.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !(f.GetValue(owner) is null || f.GetValue(owner).Equals(null))) continue;
                if (only.Length > 0 && !only.Contains(f.Name)) continue;
                var ft = f.FieldType;
                object value = null;
                // A GameObject field gets a new child that has only a Transform.
                if (ft == typeof(GameObject)) value = Child(owner, f.Name, typeof(Transform)).gameObject;
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !IsSingleton(ft) && ft != typeof(Transform))
                {
                    var c = Child(owner, f.Name, ft);
                    // A text bubble gets its text and container even when the depth left is zero.
                    if (c is DialogTextBubble) Wire(c, 1, "text", "textContainer");
                    if (c is LanguageDropdown languages) Languages(languages);
                    Wire(c, depth - 1);
                    value = c;
                }
                if (value == null) continue;
                // As in a scene, the child wakes with its own references already set.
                ((value as Component)?.gameObject ?? (GameObject)value).SetActive(true);
                f.SetValue(owner, value);
            }
    }

    // The settings' language list: each locale the table holds, with its name.
    static void Languages(LanguageDropdown dropdown)
    {
        // The keys and options are kept in the same order: index 0 is English and index 1 is
        // Russian.
        dropdown.localeKeys = new[] { LocalizationManager.EN, LocalizationManager.RU };
        dropdown.options.Add(new Dropdown.OptionData("English"));
        dropdown.options.Add(new Dropdown.OptionData("Русский"));
    }

    static Component Child(Component owner, string name, Type type)
    {
        // "m_loadingScreen" gives "loadingScreen": leading underscores are trimmed and every "m_"
        // is removed.
        var go = new GameObject(name.TrimStart('_').Replace("m_", ""));
        // The child stays inactive until Wire has set its own references. Wire then activates it.
        go.SetActive(false);
        go.transform.SetParent(owner.transform);
        if (type == typeof(Transform)) return go.transform;
        // A Text goes on first for a Graphic or LocalizedText field. When the field wants a Text,
        // the lookup below reuses it.
        if (typeof(Graphic).IsAssignableFrom(type) || type == typeof(LocalizedText)) Fill(typeof(Text), go.AddComponent<Text>());
        // Panels and bubbles animate: their objects carry an animator, as the scene's do.
        if (typeof(MonoBehaviour).IsAssignableFrom(type) && !typeof(Graphic).IsAssignableFrom(type)) go.AddComponent<Animator>();
        // An existing component of the type is reused rather than added twice.
        return (Component)Fill(type, go.GetComponent(type) ?? go.AddComponent(type));
    }

    /// <summary>
    /// True when the type or any of its bases is a Singleton&lt;&gt;. Wire leaves such fields
    /// empty.
    /// </summary>
    static bool IsSingleton(Type t)
    {
        for (; t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Singleton<>)) return true;
        return false;
    }

    /// <summary>
    /// Finds the first field of that name, of any visibility, declared on the target's type or a
    /// base type. When none exists it throws MissingFieldException naming the target's type.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
