/*
 * Checks the viking's controls in Tar, reaching the level the way a player does. Tar starts the
 * game, can change game state while the title is showing, clicks Start and runs five seconds of
 * frames, then returns the viking. Tap turns screen fractions into pixels, taps there, runs two
 * frames and returns the matching world point through the main camera. The tests cover walking,
 * how the input handler is chosen, UI taps, control locks, jumping, ghost form, weapon counts,
 * picking up items and the tap pointer's pool. Each test makes its state changes between frames
 * and then asserts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The hero's jobs in Tar: the viking built as the level scene holds it, driven by taps and frames.
public class PlayerTests
{
    // Tar as the start reaches it: the host's level scene holds the viking.
    static GameObject Tar(Action onTitle = null)
    {
        Play.Start();
        // Runs at the title, before Start is clicked, so game state set here is in place when the
        // level loads.
        onTitle?.Invoke();
        Program.Command("click Start");
        Play.Seconds(5);
        return SceneManager.viking;
    }

    // Taps a screen point given in fractions of the screen; returns its world point.
    static Vector2 Tap(float fx, float fy)
    {
        // Fractions scale the screen size: on a 1000×600 screen, (0.75, 0.5) taps pixel (750,
        // 300).
        var screen = new Vector2(Screen.width * fx, Screen.height * fy);
        Input.Tap(screen);
        // Two frames give the input system time to handle the tap before the caller asserts.
        EngineLoop.RunSeconds(2 * Program.FrameTime, Program.FrameTime);
        return SceneManager.mainCamera.GetComponent<Camera>().ScreenToWorldPoint(screen);
    }

    [Fact]
    public void TapOnTheGroundWalksTheVikingThere()
    {
        var v = Tar();
        // Tar runs with point-and-click input.
        Assert.IsType<PointAndClickInputSourceStrategy>(InputManager.InputStrategy);
        var target = Tap(0.75f, 0.5f);
        Play.Seconds(0.2f);
        // 0.2 s after a tap to the right, the viking moves right at speed 4.
        Assert.Equal(4f, v.GetComponent<Rigidbody2D>().velocity.x);
        Play.Seconds(2f);
        // Two seconds later he stands within 0.2 units of the tapped point, with the command
        // cleared and no speed left.
        Assert.InRange(v.transform.position.x, target.x - 0.2f, target.x + 0.2f);
        Assert.Null(v.GetComponent<VikingControl>().moveCommand);
        Assert.Equal(0f, v.GetComponent<Rigidbody2D>().velocity.x);
        // A tap on the left turns him to face left.
        Tap(0.1f, 0.5f);
        Play.Seconds(0.2f);
        Assert.False(v.GetComponent<FacingFlipper>().facingRight);
    }

    [Fact]
    public void TheInputHandlerFollowsTheMovingModeEachFrame()
    {
        var v = Tar();
        // One frame lets the input manager pick its handler before the type is checked.
        Action<Type> expect = t => { EngineLoop.Frame(Program.FrameTime); Assert.IsType(t, InputManager.InputHandler); };
        expect(typeof(PlayerOnGroundStrategy));
        SceneManager.ladderControl.onLadder = true;
        SceneManager.ropeControl.onRope = true;
        // With ladder and rope both set, the ladder handler wins; the rope handler appears only
        // once the ladder flag clears.
        expect(typeof(PlayerOnLadderStrategy));
        SceneManager.ladderControl.onLadder = false;
        expect(typeof(PlayerOnRopeStrategy));
        SceneManager.ropeControl.onRope = false;
        v.GetComponent<Character>().state.isFlying = true;
        expect(typeof(PlayerOnFlyingPlatformStrategy));
        v.GetComponent<Character>().state.isFlying = false;
        ThinkingViking.isThinking = true;
        expect(typeof(SomeCharacterThinkingStrategy));
        ThinkingViking.isThinking = false;
        v.GetComponent<JumpMushroomsControl>().IsOnMushrooms = true;
        expect(typeof(PlayerOnMushroomsStrategy));
        v.GetComponent<JumpMushroomsControl>().IsOnMushrooms = false;
        SceneManager.vikingDeath.alive = false;
        // A dead viking reports the Dead moving mode but gets the ground handler.
        expect(typeof(PlayerOnGroundStrategy));
        Assert.Equal(CharacterMovingMode.Dead, v.GetComponent<VikingMovingMode>().MovingMode());
    }

    [Fact]
    public void TapsOverTheUIButtonsAreIgnored()
    {
        var v = Tar();
        var pause = UIManager.Instance.MenuPanel.pauseButton;
        // The pause button is enlarged and moved to the UI camera's position, so a centre tap
        // lands on it.
        pause.GetComponent<RectTransform>().sizeDelta = new Vector2(2, 2);
        pause.transform.position = GameObject.Find("UICamera").transform.position;
        Tap(0.5f, 0.5f);
        Assert.Null(v.GetComponent<VikingControl>().moveCommand);
        // A tap away from the button still gives a move command.
        Tap(0.9f, 0.5f);
        Assert.NotNull(v.GetComponent<VikingControl>().moveCommand);
    }

    [Fact]
    public void ControlsStayLockedUntilEveryLockerUnlocks()
    {
        var v = Tar();
        var vc = v.GetComponent<VikingControl>();
        var other = UIManager.Instance;
        vc.LockControlsBy(vc);
        vc.LockControlsBy(other);
        // Locks are counted per locker: releasing one of two leaves the controls locked.
        vc.UnlockControls(vc);
        Tap(0.9f, 0.5f);
        Assert.Null(vc.moveCommand);
        vc.UnlockControls(other);
        Tap(0.9f, 0.5f);
        Assert.NotNull(vc.moveCommand);
        // Lying down locks the controls at once and cancels moving; 4.2 seconds later they are
        // free again.
        vc.LieDownForDuration(1f);
        Assert.True(vc.IsLocked);
        Assert.Null(vc.moveCommand);
        Play.Seconds(4.2f);
        Assert.False(vc.IsLocked);
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        var v = Tar();
        var jump = v.GetComponent<VikingJump>();
        // With nothing under him, a jump does not start the cooldown.
        CustomInput.PerformAction(InputAxises.Jump);
        EngineLoop.Frame(Program.FrameTime);
        Assert.False(jump.cooldown.OnCooldown());
        // A mask of 1 selects layer 0, the layer the new ground box has, placed just below the
        // viking.
        SceneManager.vikingGroundCheck.down.layers = 1;
        var ground = new GameObject("Ground", typeof(BoxCollider2D));
        ground.transform.position = new Vector3(0, -1.2f, 0);
        CustomInput.PerformAction(InputAxises.Jump);
        EngineLoop.Frame(Program.FrameTime);
        Assert.True(jump.cooldown.OnCooldown());
    }

    [Fact]
    public void GhostFormHidesTheVikingForItsTimeThenWearsOff()
    {
        var v = Tar();
        // Ghost form for two seconds: at one second it is on, at 4.5 seconds it is off again.
        v.GetComponent<VikingControl>().BecomeBodiless(2f);
        Play.Seconds(1f);
        Assert.True(LevelManager.ContainsFact(Fact.SigurdInvisible));
        Assert.True(v.GetComponent<Animator>().GetBool("Bodiless"));
        Play.Seconds(3.5f);
        Assert.False(v.GetComponent<Animator>().GetBool("Bodiless"));
        Assert.False(LevelManager.ContainsFact(Fact.SigurdInvisible));
    }

    [Fact]
    public void PickingAWeaponSetsTheFactAndSpendingRemovesIt()
    {
        var v = Tar();
        var inventory = SceneManager.inventory;
        inventory.Pick(ItemName.AXE);
        // Picking twice counts two axes, sets WeaponFounded, locks controls and selects the axe.
        inventory.Pick(ItemName.AXE);
        Assert.True(LevelManager.ContainsFact(Fact.WeaponFounded));
        Assert.True(v.GetComponent<VikingControl>().IsLocked);
        Assert.Equal(2, LevelManager.Instance.levelSession.Items[ItemName.AXE]);
        Assert.Equal(ItemName.AXE, inventory.SelectedItemName());
        inventory.Spend(ItemName.AXE);
        Assert.Equal(1, LevelManager.Instance.levelSession.Items[ItemName.AXE]);
        // The second spend removes the axe and leaves nothing selected.
        inventory.Spend(ItemName.AXE);
        Assert.False(inventory.Contains(ItemName.AXE));
        Assert.Equal(ItemName.None, inventory.SelectedItemName());
    }

    [Fact]
    public void TappingACollectedItemsIconPicksItUp()
    {
        // Marks the lantern collected before the level loads.
        Tar(() => GameDataManager.Instance.gameState.collectedItems[ItemName.LANTERN] = true);
        var lanternObject = new GameObject("Lantern", typeof(BoxCollider2D));
        lanternObject.SetActive(false);
        // Filled while inactive, then given its item type before it wakes.
        var lantern = (ItemInitScript)Scenes.Fill(typeof(ItemInitScript), lanternObject.AddComponent<ItemInitScript>());
        lantern.itemTypeName = ItemName.LANTERN;
        lanternObject.SetActive(true);
        var icon = new GameObject("LanternIcon", typeof(BoxCollider2D)) { layer = 8 };
        icon.SetActive(false);
        var action = (ActivatableActionPickCollectionItem)Scenes.Fill(typeof(ActivatableActionPickCollectionItem), icon.AddComponent<ActivatableActionPickCollectionItem>());
        action.itemScript = lantern;
        icon.SetActive(true);
        // The icon is not under this tap yet, so the viking walks instead of picking.
        Tap(0.8f, 0.5f);
        Assert.False(SceneManager.inventory.Contains(ItemName.LANTERN));
        EngineLoop.RunSeconds(0.5f, Program.FrameTime);
        // The viking walks toward the first tap and the camera follows: the icon goes where that screen point now lies.
        icon.transform.position = SceneManager.mainCamera.GetComponent<Camera>().ScreenToWorldPoint(new Vector2(Screen.width * 0.8f, Screen.height * 0.5f));
        Tap(0.8f, 0.5f);
        Assert.True(SceneManager.inventory.Contains(ItemName.LANTERN));
        // Picking up stops walking and disables the icon's action.
        Assert.Null(SceneManager.vikingControl.moveCommand);
        Assert.False(action.IsActionEnabledForInteraction());
    }

    [Fact]
    public void TheTapPointerComesFromThePoolAndGoesBack()
    {
        Tar();
        Tap(0.9f, 0.5f);
        var pointer = UIManager.Instance.MovementPanel.GetComponentInChildren<TapPositionPointerUI>();
        Assert.NotNull(pointer);
        // The animation's end event, as the clip would send it.
        pointer.SendMessage("FinishAnimationEvent");
        Assert.False(pointer.gameObject.activeSelf);
        Tap(0.8f, 0.5f);
        // The second tap reuses the same pointer instance from the pool and turns it back on.
        Assert.Same(pointer, UIManager.Instance.MovementPanel.GetComponentInChildren<TapPositionPointerUI>());
        Assert.True(pointer.gameObject.activeSelf);
    }
}
