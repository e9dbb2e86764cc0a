/*
 * Feeds keys, touches and taps to Input and steps the engine loop a frame at a time, then reads
 * the move axis, the jump cooldown, icon visibility and the results of activation. Tar starts the
 * level from its title, with an optional input strategy selected and an optional build callback
 * that adds objects while the scene loads. The helpers below it place ground, drag and lift one
 * finger, tap an icon by its world position, and place a tree or an action icon. Every change to
 * Input is followed by Frames before anything is asserted.
 */
using System;
using UnityEngine;
using Xunit;

// The other input methods and the interaction icons in Tar, driven by keys, touches and taps.
public class InputTests
{
    // Tar, started from the title with the strategy chosen as the input method; build adds the level's objects.
    static GameObject Tar(InputSourceStrategy strategy = null, Action build = null)
    {
        Play.Start();
        if (strategy != null)
        {
            // Selection goes by InputName, so the strategy is added to the list first.
            GameDataManager.Instance.InputSourceStrategies.Add(strategy);
            GameDataManager.Instance.SetSelectedInputStrategy(strategy.InputName);
        }
        // build runs as the scene's after callback, so its objects exist before Start is clicked.
        Play.Scene(Level.Tar.GetStringValue(), after: build);
        Program.Command("click Start");
        // Five seconds of game time after clicking Start let the level begin before the viking is
        // returned.
        Play.Seconds(5);
        return SceneManager.viking;
    }

    /// <summary>
    /// Steps n frames of Program.FrameTime each; n defaults to 2.
    /// </summary>
    static void Frames(int n = 2) { for (int i = 0; i < n; i++) EngineLoop.Frame(Program.FrameTime); }

    // Ground under the viking, so a jump can start.
    static VikingJump Grounded(GameObject v)
    {
        // Layer mask 1 covers only layer 0, the Default layer that a new GameObject is on, so the
        // downward ground check can see the box collider placed at y = -1.2.
        SceneManager.vikingGroundCheck.down.layers = 1;
        new GameObject("Ground", typeof(BoxCollider2D)).transform.position = new Vector3(0, -1.2f, 0);
        return v.GetComponent<VikingJump>();
    }

    // One finger down at a screen point, dragged by the offset and held there.
    static Vector2 Drag(Vector2 offset)
    {
        // The finger starts at half the screen width and 30% of its height; on a 1920 x 1080
        // screen that is (960, 324).
        var from = new Vector2(Screen.width * 0.5f, Screen.height * 0.3f);
        // Began and Moved come on separate frames, and deltaPosition equals the offset; the
        // returned point is where Lift must end the touch.
        Input.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
        Frames(1);
        Input.SetTouches(new Touch { position = from + offset, deltaPosition = offset, phase = TouchPhase.Moved });
        Frames(1);
        return from + offset;
    }

    static void Lift(Vector2 at, TouchPhase phase = TouchPhase.Ended)
    {
        // Ended by default; Canceled is passed to check a touch the system cancels.
        Input.SetTouches(new Touch { position = at, phase = phase });
        Frames(1);
    }

    static void TapAt(GameObject icon)
    {
        // The main camera turns the icon's world position into screen pixels, so the tap lands on
        // the icon.
        Input.Tap(SceneManager.mainCamera.GetComponent<Camera>().WorldToScreenPoint(icon.transform.position));
        Frames();
    }

    // An action icon on the tappable layer, under its handler when given.
    static T Icon<T>(Vector3 at, Transform handler = null) where T : ActivatableAction
    {
        var icon = Play.Place<T>(typeof(T).Name, at, typeof(BoxCollider2D), typeof(SpriteRenderer));
        icon.gameObject.layer = 8;
        // worldPositionStays is true, so the icon keeps its world position; a null handler leaves
        // it at the root.
        icon.transform.SetParent(handler, true);
        return icon;
    }

    static CutDownTheTree Tree()
    {
        var tree = Play.Place<CutDownTheTree>("Tree", new Vector3(5, 0, 0), typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D));
        // The tree sits at x = 5 on the ActivatableObjects layer with activateTime 1; the tree
        // fact expects the viking locked right after the tap and free again 1.5 s later.
        tree.gameObject.layer = LayerMask.NameToLayer("ActivatableObjects");
        tree.activateTime = 1f;
        tree.gameObject.SetActive(true);
        return tree;
    }

    [Fact]
    public void KeyboardArrowsSetTheMoveAxisAndTheJumpKeyJumpsOnlyWhenPressed()
    {
        var v = Tar(new KeyboardInputSourceStrategy());
        var jump = Grounded(v);
        // The key is pressed, not held: the axis reads 1 after one frame and 0 after two more.
        Input.PressKey(KeyCode.RightArrow);
        Frames(1);
        Assert.Equal(1f, CustomInput.GetAxis(InputAxises.Horizontal));
        Frames();
        Assert.Equal(0f, CustomInput.GetAxis(InputAxises.Horizontal));
        Assert.False(jump.cooldown.OnCooldown());
        // The cooldown is off before the Jump button and on after it, so the jump starts only on
        // the press.
        Input.PressButton("Jump");
        Frames();
        Assert.True(jump.cooldown.OnCooldown());
        // With the keyboard selected, a tap on the right of the screen must set no moveCommand.
        Input.Tap(new Vector2(Screen.width * 0.9f, Screen.height * 0.5f));
        Frames();
        Assert.Null(v.GetComponent<VikingControl>().moveCommand);
    }

    [Fact]
    public void ALongSwipeMovesTheVikingUntilLiftedAndAnUpSwipeJumps()
    {
        var v = Tar(new SwipeTapInputSourceStrategy());
        var jump = Grounded(v);
        // A 100-pixel drag to the right sets the horizontal axis to 1 without a jump, and lifting
        // the finger returns the axis to 0.
        var at = Drag(new Vector2(100, 0));
        Assert.Equal(1f, CustomInput.GetAxis(InputAxises.Horizontal));
        Assert.False(jump.cooldown.OnCooldown());
        Lift(at);
        Assert.Equal(0f, CustomInput.GetAxis(InputAxises.Horizontal));
        // A touch the system cancels ends the swipe as a lift does.
        Lift(Drag(new Vector2(100, 0)), TouchPhase.Canceled);
        Assert.Equal(0f, CustomInput.GetAxis(InputAxises.Horizontal));
        // A 100-pixel upward drag, once lifted and followed by two frames, starts the jump
        // cooldown.
        Lift(Drag(new Vector2(0, 100)));
        Frames();
        Assert.True(jump.cooldown.OnCooldown());
    }

    [Fact]
    public void TheVirtualJoystickShowsItsCircleMovesAndJumpsOnAnUpwardPush()
    {
        // The movement area gets a CircleCollider2D during the build step, before Start is
        // clicked.
        var v = Tar(new VirtualButtonsInputSourceStrategy(), () => UIManager.Instance.MovementPanel.movementArea.AddComponent<CircleCollider2D>());
        var jump = Grounded(v);
        var panel = UIManager.Instance.MovementPanel;
        // A 10-pixel push shows the panel and sets the axis; lifting, whether Ended or Canceled,
        // hides the panel and zeroes the axis.
        var at = Drag(new Vector2(10, 0));
        Assert.False(panel.hidden);
        Assert.Equal(1f, CustomInput.GetAxis(InputAxises.Horizontal));
        Assert.False(jump.cooldown.OnCooldown());
        Lift(at);
        Assert.True(panel.hidden);
        Assert.Equal(0f, CustomInput.GetAxis(InputAxises.Horizontal));
        Lift(Drag(new Vector2(10, 0)), TouchPhase.Canceled);
        Assert.True(panel.hidden);
        Assert.Equal(0f, CustomInput.GetAxis(InputAxises.Horizontal));
        Lift(Drag(new Vector2(0, 10)));
        Frames();
        Assert.True(jump.cooldown.OnCooldown());
    }

    [Fact]
    public void TheTreesIconsShowNearItAndTheChosenOneCutsIt()
    {
        CutDownTheTree tree = null;
        ActionCutTreeWithAxe axe = null;
        ActionCutWithHand hand = null;
        var v = Tar(build: () =>
        {
            tree = Tree();
            var handler = Scenes.Make<ActivatableActionsHandler>("TreeActions");
            handler.transform.position = tree.transform.position;
            axe = Icon<ActionCutTreeWithAxe>(new Vector3(5, 2, 0), handler.transform);
            hand = Icon<ActionCutWithHand>(new Vector3(5, 2, 0), handler.transform);
            axe.treeScript = hand.treeScript = tree;
            axe.gameObject.SetActive(true);
            hand.gameObject.SetActive(true);
        });
        // At the viking's start position the hand icon and its collider are off; at x = 4, one
        // unit from the tree, the hand icon shows and the axe icon does not.
        LevelManager.SetFact(Fact.SigurdFallToRift, true);
        Frames();
        Assert.False(hand.IsVisible);
        Assert.False(hand.GetComponent<Collider2D>().enabled);
        v.transform.position = new Vector3(4, 0, 0);
        Frames();
        Assert.True(hand.IsVisible);
        Assert.False(axe.IsVisible);
        // Once the axe is picked, the icons swap within 3 s: the axe icon shows and the hand icon
        // hides.
        SceneManager.inventory.Pick(new Item(ItemName.AXE), false);
        Play.Seconds(3);
        Assert.True(axe.IsVisible);
        Assert.False(hand.IsVisible);
        ActivationResult? result = null;
        tree.afterActivate += r => result = r;
        // Tapping the axe icon activates the tree, and afterActivate reports Successful.
        TapAt(axe.gameObject);
        Assert.Equal(ActivationResult.Successful, result);
        Frames();
        // The viking is locked for the cut and free again within 1.5 s; by then the tree is cut
        // and the axe icon is hidden.
        Assert.True(SceneManager.vikingControl.IsLocked);
        Play.Seconds(1.5f);
        Assert.False(SceneManager.vikingControl.IsLocked);
        Assert.True(LevelManager.ContainsFact(Fact.SigurdCuttedTree));
        Assert.False(axe.IsVisible);
        // Activating a tree that is already cut reports Failed.
        tree.Activate();
        Assert.Equal(ActivationResult.Failed, result);
    }

    [Fact]
    public void AHornPickedFromItsIconIsUsedOnTheObjectNearby()
    {
        CutDownTheTree tree = null;
        ActionItem horn = null;
        ActivatableActionOnItem take = null;
        ActionUseItem use = null;
        Tar(build: () =>
        {
            tree = Tree();
            horn = Play.Place<ActionItem>("Horn", new Vector3(2, 0, 0), typeof(BoxCollider2D));
            horn.itemTypeName = ItemName.HORN;
            horn.gameObject.SetActive(true);
            take = Icon<ActivatableActionOnItem>(new Vector3(2, 2, 0));
            take.itemScript = horn;
            take.gameObject.SetActive(true);
            use = Icon<ActionUseItem>(new Vector3(3.5f, 2, 0));
            use.itemToUse = ItemName.HORN;
            use.gameObject.SetActive(true);
        });
        var activated = false;
        ActivationResult? usedOnTree = null;
        horn.onActivate.AddListener(() => activated = true);
        tree.afterRemoteActivate += r => usedOnTree = r;
        // While the horn is not in the inventory, tapping the use icon does not reach the tree.
        TapAt(use.gameObject);
        Assert.Null(usedOnTree);
        // Taking the horn fires its onActivate, puts it in the inventory and turns its take icon
        // off for interaction.
        TapAt(take.gameObject);
        Assert.True(activated);
        Assert.True(SceneManager.inventory.Contains(ItemName.HORN));
        Assert.False(take.IsActionEnabledForInteraction());
        Play.Seconds(3);
        // Used near the tree, the horn reports Failed through afterRemoteActivate, stays in the
        // inventory and sets no moveCommand.
        TapAt(use.gameObject);
        Assert.Equal(ActivationResult.Failed, usedOnTree);
        Assert.True(SceneManager.inventory.Contains(ItemName.HORN));
        Assert.Null(SceneManager.vikingControl.moveCommand);
    }

    [Fact]
    public void ActionIconsFollowTheirTargetWhileAnyOfThemIsShown()
    {
        ActionsFollowTarget group = null;
        var icons = new ActionUseItem[2];
        Tar(build: () =>
        {
            group = Play.Place<ActionsFollowTarget>("Actions", Vector3.zero);
            // The group follows its own transform, so a shown icon's Follow target can be compared
            // with it.
            group.targetToFollow = group.transform;
            for (var i = 0; i < icons.Length; i++)
            {
                icons[i] = Icon<ActionUseItem>(new Vector3(i, 2, 0), group.transform);
                icons[i].gameObject.AddComponent<Follow>();
                icons[i].itemToUse = ItemName.HORN;
                icons[i].gameObject.SetActive(true);
            }
            group.gameObject.SetActive(true);
        });
        // With the horn held both icons show; hiding one leaves the other following the group, and
        // hiding the last one clears its Follow target.
        SceneManager.inventory.Pick(ItemName.HORN);
        foreach (var icon in icons) icon.TryToShow();
        icons[1].TryToHide();
        Assert.Same(group.transform, icons[0].GetComponent<Follow>().target);
        icons[0].TryToHide();
        Assert.Null(icons[0].GetComponent<Follow>().target);
    }
}
