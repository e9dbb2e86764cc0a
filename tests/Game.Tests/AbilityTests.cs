/*
 * Runs the game into the Tar level through Tar(), then builds one ability's scene objects by hand
 * with Obj, fills their fields, activates them and steps the engine with EngineLoop.Frame or
 * Play.Seconds. Physics contacts arrive as SendMessage calls that carry colliders or Collision2D
 * values, and input comes through CustomInput.PerformAction or direct calls such as Activate and
 * ActionTapped. The asserts read shared static state, such as SceneManager's controls,
 * InputManager.InputHandler and LevelManager facts, together with the viking's transform,
 * Rigidbody2D and moving mode. They check this state while the ability runs and again after it
 * ends. Order matters within each test: fields are set before the root is activated, and a frame
 * is stepped before checks that the test expects to pass only on a later frame, such as the input
 * strategy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The viking's abilities in Tar: each ability's object placed as the scene holds it, fed by input, frames and the physics engine's messages.
public class AbilityTests
{
    /// <summary>
    /// One frame's time: each EngineLoop.Frame(Dt) below advances the engine by exactly this step,
    /// so checks placed after one or two frames count frames, not seconds.
    /// </summary>
    const float Dt = Program.FrameTime;

    /// <summary>
    /// Play.Start, the Start click and five seconds of play come first, and the viking is read from
    /// SceneManager only afterwards, so the test gets the object the level holds after that time.
    /// </summary>
    static GameObject Tar()
    {
        Play.Start();
        Program.Command("click Start");
        Play.Seconds(5);
        return SceneManager.viking;
    }

    // A scene object: a root is built inactive (Awake sees its fields once the test activates it); a child lies under its parent.
    static T Obj<T>(string name, Vector3 at, Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        // A child is not deactivated itself, so it is active as soon as its parent is; under the
        // already active Rig in the moving-platform test, that means at once.
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent.transform, false);
        // The position is set after parenting with worldPositionStays false, so at is a world
        // position: the Top checkpoint at (0,3,0) lies 3 units above its ladder at the origin.
        go.transform.position = at;
        // An existing component of type T is reused, which matters for Obj<Transform>, since every
        // GameObject already has a Transform. Scenes.Fill's result is cast back to T.
        return (T)Scenes.Fill(typeof(T), go.GetComponent<T>() ?? go.AddComponent<T>());
    }

    // The level's own camera script, on the host's GameCamera; placed on the viking as its Start does.
    static CameraFollow Follow()
    {
        var follow = GameObject.Find("GameCamera").GetComponent<CameraFollow>();
        // The camera is placed on the viking, then one frame is run, so the asserts see the camera
        // where that frame leaves it.
        follow.PlaceToFollowedObject();
        EngineLoop.Frame(Dt);
        return follow;
    }

    static CharacterMovingMode Mode(GameObject v) => v.GetComponent<VikingMovingMode>().MovingMode();

    [Fact]
    public void ClimbingALadderToItsTopLetsGoOfIt()
    {
        var v = Tar();
        var body = v.GetComponent<Rigidbody2D>();
        // The ladder root stays inactive while both checkpoints are built under it; only then is
        // it activated, with one frame stepped before the climb starts.
        var ladder = Obj<Ladder>("Ladder", Vector3.zero);
        Obj<LadderCheckpoint>("Bottom", Vector3.zero, ladder);
        Obj<LadderCheckpoint>("Top", new Vector3(0, 3, 0), ladder);
        ladder.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        // The direction is set before Activate; with 1, the test expects an upward climb with a y
        // velocity of 3 after 0.2 s.
        ladder.ClimbDirection = 1;
        ladder.Activate();
        Assert.Equal(CharacterMovingMode.Ladder, Mode(v));
        Assert.Equal(0f, body.gravityScale);
        Assert.False(SceneManager.vikingControl.enabled);
        Play.Seconds(0.2f);
        Assert.IsType<PlayerOnLadderStrategy>(InputManager.InputHandler);
        Assert.Equal(3f, body.velocity.y, 2);
        // From the Bottom checkpoint at y 0 to the Top one at 3 takes 1 s at 3 units per second,
        // so 1.7 s in all leaves time for the release. The asserts then expect gravity 1, viking
        // control back on and Ground mode.
        Play.Seconds(1.5f);
        Assert.False(SceneManager.ladderControl.onLadder);
        Assert.InRange(v.transform.position.y, 2.8f, 3.2f);
        Assert.Equal(1f, body.gravityScale);
        Assert.True(SceneManager.vikingControl.enabled);
        Assert.Equal(CharacterMovingMode.Ground, Mode(v));
    }

    [Fact]
    public void StairsSetTheirFactAndCollidersOnlyDuringTheWalk()
    {
        var v = Tar();
        var stairs = Obj<ActivatableActionOnStairs>("Stairs", new Vector3(4, 0, 0));
        // The steps collider starts disabled, so its enabled flag shows whether the walk turned it
        // on. It is not placed under Stairs; it is only listed in collidersToEnable.
        var steps = new GameObject("Steps", typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        steps.enabled = false;
        stairs.collidersToEnable = new List<Collider2D> { steps };
        stairs.startStairsPoint = Obj<StayPoint>("Start", new Vector3(2, 0, 0), stairs);
        stairs.endStairsPoint = Obj<StayPoint>("End", new Vector3(6, 0, 0), stairs);
        stairs.gameObject.SetActive(true);
        stairs.ActionTapped();
        // At 0.8 s after the tap, the walk from Start (x 2) toward End (x 6) is expected to be
        // still under way; 2 s later the viking should stand near x 6 with both the fact and the
        // collider cleared.
        Play.Seconds(0.8f);
        Assert.True(LevelManager.ContainsFact(Fact.WalkingOnStairs));
        Assert.True(steps.enabled);
        Play.Seconds(2f);
        Assert.InRange(v.transform.position.x, 5.8f, 6.2f);
        Assert.False(LevelManager.ContainsFact(Fact.WalkingOnStairs));
        Assert.False(steps.enabled);
    }

    [Fact]
    public void ARopeChainCatchesTheFallingVikingAndAJumpOffAreaReleasesHim()
    {
        var v = Tar();
        var rope = Obj<Rope>("Rope", new Vector3(0, 3, 0));
        // A LineRenderer is added only if none is already there. The rope's chains list is then
        // set through Scenes.Set with the single chain.
        rope.lineRenderer = rope.GetComponent<LineRenderer>() ?? rope.gameObject.AddComponent<LineRenderer>();
        var chain = Obj<RopeChain>("Chain", new Vector3(0, 1, 0), rope);
        chain.rigidBody = chain.gameObject.AddComponent<Rigidbody2D>();
        chain.collider = chain.gameObject.AddComponent<CircleCollider2D>();
        Scenes.Set(rope, "chains", new List<RopeChain> { chain });
        rope.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        // The trigger entry is sent to the viking directly. The test expects him to be caught at
        // once, parented to the chain and locked, and expects the rope input strategy only after
        // the next frame.
        v.SendMessage("OnTriggerEnter2D", chain.collider);
        Assert.Equal(CharacterMovingMode.Rope, Mode(v));
        Assert.Same(chain.transform, v.transform.parent);
        Assert.Same(SceneManager.simpleRopeControl, rope.onRopeController);
        Assert.True(SceneManager.vikingControl.IsLocked);
        EngineLoop.Frame(Dt);
        Assert.IsType<PlayerOnRopeStrategy>(InputManager.InputHandler);
        var area = Obj<RopeJumpOffArea>("JumpOff", Vector3.zero);
        // The area spans -5 to 5 on both axes around the origin, so it contains the viking hanging
        // there. Activating it and stepping one frame is expected to drop him off the rope.
        foreach (var (edge, at) in new[] { ("worldLeft", -5f), ("worldRight", 5f), ("worldBottom", -5f), ("worldTop", 5f) }) Scenes.Set(area, edge, at);
        Scenes.Set(area, "targetRopeControl", SceneManager.simpleRopeControl);
        Scenes.Set(area, "targetRope", rope);
        area.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        Assert.False(SceneManager.simpleRopeControl.onRope);
        Assert.Null(v.transform.parent);
        Assert.Null(rope.onRopeController);
        Assert.False(SceneManager.vikingControl.IsLocked);
        // Touching the same chain right after the jump-off is expected not to catch him again, so
        // the mode stays Ground.
        v.SendMessage("OnTriggerEnter2D", chain.collider);
        Assert.Equal(CharacterMovingMode.Ground, Mode(v));
    }

    [Fact]
    public void AMountCarriesTheVikingUntilActivatedAgain()
    {
        var v = Tar();
        var horse = Obj<Mount>("Horse", new Vector3(3, 0, 0));
        horse.riderPlace = Obj<Transform>("RiderPlace", new Vector3(3, 1, 0), horse);
        // Obj fills only the component it creates, so the MountController added beside Mount is
        // filled in a separate Scenes.Fill call.
        var controller = (MountController)Scenes.Fill(typeof(MountController), horse.gameObject.AddComponent<MountController>());
        horse.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        horse.Activate();
        Assert.Equal(CharacterMovingMode.Mount, Mode(v));
        Assert.Same(horse.riderPlace, v.transform.parent);
        // The viking is expected exactly at RiderPlace's world position (3,1,0) and to be
        // kinematic while riding.
        Assert.Equal(new Vector3(3, 1, 0), v.transform.position);
        Assert.True(v.GetComponent<Rigidbody2D>().isKinematic);
        EngineLoop.Frame(Dt);
        Assert.IsType<PlayerOnMountStrategy>(InputManager.InputHandler);
        // A fresh command is set on the viking's control. After one frame, the mount's controller
        // is expected to hold the same instance, and after the dismount and another frame it holds
        // null.
        SceneManager.vikingControl.moveCommand = new MoveToDirectionCommand();
        EngineLoop.Frame(Dt);
        Assert.Same(SceneManager.vikingControl.moveCommand, controller.moveCommand);
        // A second Activate dismounts: the parent is cleared, the body is no longer kinematic and
        // the Riding animator flag is off.
        horse.Activate();
        Assert.Null(v.transform.parent);
        Assert.False(v.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(v.GetComponent<Animator>().GetBool("Riding"));
        EngineLoop.Frame(Dt);
        Assert.Null(controller.moveCommand);
        Assert.Equal(CharacterMovingMode.Ground, Mode(v));
    }

    [Fact]
    public void AMovingPlatformCarriesItsRiderUntilHeStepsOff()
    {
        var v = Tar();
        var rig = new GameObject("Rig");
        // Rig is an active GameObject, so the platform is active as soon as it is made, with no
        // SetActive call.
        var platform = Obj<MovingPlatform>("Platform", new Vector3(0, -1, 0), rig.transform);
        platform.SendMessage("OnCollisionEnter2D", new Collision2D(v.GetComponent<BoxCollider2D>()));
        Assert.Same(rig.transform, v.transform.parent);
        Assert.True(v.GetComponent<MovingPlatformPlayer>().onPlatform);
        // Moving Rig, not the platform, carries the viking, because his parent is Rig. The x of 5
        // checked after the move, and again after he steps off, is his world position.
        rig.transform.position += new Vector3(5, 0, 0);
        Assert.Equal(5f, v.transform.position.x, 3);
        platform.SendMessage("OnCollisionExit2D", new Collision2D(v.GetComponent<BoxCollider2D>()));
        Assert.Null(v.transform.parent);
        Assert.False(v.GetComponent<MovingPlatformPlayer>().onPlatform);
        Assert.Equal(5f, v.transform.position.x, 3);
    }

    [Fact]
    public void TheFloatingPlatformFliesTheVikingToItsEndAndSetsHimDown()
    {
        var v = Tar();
        var follow = Follow();
        // Only a collider and this exact name are given; the test keeps no reference to the rails
        // object.
        new GameObject("KnightFloatingPlatformRails", typeof(BoxCollider2D));
        var platform = Obj<VikingFloatingPlatform>("Platform", Vector3.zero);
        foreach (var t in new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource) }) platform.gameObject.AddComponent(t);
        // This child point sits at (0,1,0), and the floated viking is expected to be placed there,
        // as the assert on (0,1) shows.
        Obj<Transform>("FloatingObjectPosition", new Vector3(0, 1, 0), platform);
        platform.startFloatCheckpoint = new GameObject("FlyStart");
        platform.endFloatCheckpoint = new GameObject("FlyEnd");
        platform.endFloatCheckpoint.transform.position = new Vector3(30, 0, 0);
        platform.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        platform.FloatedObject = v;
        Assert.Equal(CharacterMovingMode.MovingPlatform, Mode(v));
        Assert.Same(platform.transform, v.transform.parent);
        Assert.Equal(new Vector2(0, 1), (Vector2)v.transform.position);
        // OffsetCamera is expected to shift the Follow camera's viewport by 0.3 in x, and the
        // offset is expected back at 0 once the platform arrives.
        platform.OffsetCamera();
        Assert.Equal(0.3f, follow.viewportOffset.x);
        // Two frames are stepped before the platform is expected to be in the Flying state with an
        // x velocity of 10.
        EngineLoop.Frame(Dt);
        EngineLoop.Frame(Dt);
        Assert.IsType<PlayerOnFlyingPlatformStrategy>(InputManager.InputHandler);
        Assert.Equal(PlatformState.Flying, platform.platformState);
        Assert.Equal(10f, platform.GetComponent<Rigidbody2D>().velocity.x);
        // At most 120 frames are stepped, so a platform that never arrives ends the loop and fails
        // the next assert instead of hanging the test.
        for (int i = 0; i < 120 && platform.platformState != PlatformState.Arrived; i++) EngineLoop.Frame(Dt);
        Assert.Equal(PlatformState.Arrived, platform.platformState);
        Assert.Null(v.transform.parent);
        Assert.Equal(0f, follow.viewportOffset.x);
        Assert.Equal(CharacterMovingMode.Ground, Mode(v));
    }

    [Fact]
    public void MushroomsBounceTheVikingAndTapsSteerHimWhileOverThem()
    {
        var v = Tar();
        var body = v.GetComponent<Rigidbody2D>();
        var group = Obj<JumpMushrooms>("Mushrooms", Vector3.zero);
        var area = Obj<RectBehaviour>("Area", Vector3.zero, group);
        // The rect spans -5 to 5 on both axes. The mushroom at y -1.2 lies inside it, and the
        // viking is expected to be inside too until he is moved to x 20.
        foreach (var (edge, at) in new[] { ("worldLeft", -5f), ("worldRight", 5f), ("worldBottom", -5f), ("worldTop", 5f) }) Scenes.Set(area, edge, at);
        var mushroom = Obj<JumpMushroom>("Mushroom", new Vector3(0, -1.2f, 0), group);
        mushroom.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        mushroom.facingRight = true;
        group.rects = new RectBehaviour[] { area };
        group.mushrooms = new[] { mushroom };
        group.jumpMushroomsControl = v.GetComponent<JumpMushroomsControl>();
        var outs = 0;
        // Counts each time OnOutOfMushrooms is raised; the test expects exactly one raise after
        // the viking leaves the rect.
        group.OnOutOfMushrooms += () => outs++;
        group.gameObject.SetActive(true);
        // This is set before the first frames. The two frames after activation are expected to
        // switch the viking into JumpingMushrooms mode.
        SceneManager.vikingGroundCheck.down.layers = 1;
        EngineLoop.Frame(Dt);
        EngineLoop.Frame(Dt);
        Assert.Equal(CharacterMovingMode.JumpingMushrooms, Mode(v));
        Assert.IsType<PlayerOnMushroomsStrategy>(InputManager.InputHandler);
        // The bounce is expected to zero the incoming velocity (2,-3), record this mushroom as the
        // last one used and leave the jump not ready.
        body.velocity = new Vector2(2, -3);
        mushroom.SendMessage("OnTriggerEnter2D", v.GetComponent<BoxCollider2D>());
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Same(mushroom, group.LastUsedMushroom);
        Assert.False(v.GetComponent<VikingJump>().Ready());
        Assert.True(v.GetComponent<FacingFlipper>().facingRight);
        CustomInput.PerformAction(InputAxises.PointAndClick, new Vector2(-3, 0));
        Assert.Equal(-5f, body.velocity.x);
        CustomInput.PerformAction(InputAxises.PointAndClick, new Vector2(3, 0));
        Assert.Equal(-5f, body.velocity.x);
        v.transform.position = new Vector3(20, 0, 0);
        EngineLoop.Frame(Dt);
        EngineLoop.Frame(Dt);
        Assert.Equal(1, outs);
        Assert.Null(group.LastUsedMushroom);
        Assert.Equal(CharacterMovingMode.Ground, Mode(v));
    }

    [Fact]
    public void TheCameraFollowsTheVikingUnlessAHigherOrderTakesIt()
    {
        var v = Tar();
        v.transform.position = new Vector3(6, 2, 0);
        var follow = Follow();
        var cam = follow.transform;
        // Follow is expected to put the camera on the viking at (6,2) before any order is added.
        Assert.Equal(new Vector2(6, 2), (Vector2)cam.position);
        var ship = new GameObject("Ship");
        ship.transform.position = new Vector3(-20, 0, 0);
        var offer = Obj<CameraOffer>("Offer", Vector3.zero);
        // The offer's order targets the ship at x -20, but it stays inactive until its Active flag
        // is set.
        offer.valueSetter.Value = new CameraOrder(ship.transform);
        offer.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        // A basic follower order on the viking is added. Each 3 s of play is expected to bring the
        // camera within 0.1 of the winning target: x 10, then -20 while the offer is active, then
        // 10 again.
        follow.orderProvider.AddValueSetter(new CameraOrderSetter(CameraOrderType.BasicFollower, true, new CameraOrder(v.transform)));
        v.transform.position = new Vector3(10, 2, 0);
        Play.Seconds(3);
        Assert.InRange(cam.position.x, 9.9f, 10.1f);
        offer.valueSetter.Active = true;
        Play.Seconds(3);
        Assert.InRange(cam.position.x, -20.1f, -19.9f);
        offer.valueSetter.Active = false;
        Play.Seconds(3);
        Assert.InRange(cam.position.x, 9.9f, 10.1f);
    }

    [Fact]
    public void AHangingRopeIsTakenInTheAirAndCannotBeRetakenRightAfterRelease()
    {
        var v = Tar();
        var rope = Obj<RopeParent>("Rope", new Vector3(0, 3, 0));
        var top = new GameObject("tackRopeTop", typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();
        rope.virtualRope = new GameObject("VirtualRope", typeof(Rigidbody2D), typeof(HingeJoint2D));
        rope.virtualRope.GetComponent<HingeJoint2D>().connectedBody = top;
        // Three chains hang at y 3, 2 and 1 under the rope, each tagged rope2D. The middle chain
        // gets two hinge joints, one to the top chain and one to the bottom chain.
        var chains = Enumerable.Range(0, 3).Select(i => Obj<Chain>("Chain" + i, new Vector3(0, 3 - i, 0), rope)).ToArray();
        foreach (var c in chains) { c.gameObject.AddComponent<Rigidbody2D>(); c.gameObject.AddComponent<CircleCollider2D>(); c.tag = "rope2D"; }
        chains[1].gameObject.AddComponent<HingeJoint2D>().connectedBody = chains[0].GetComponent<Rigidbody2D>();
        chains[1].gameObject.AddComponent<HingeJoint2D>().connectedBody = chains[2].GetComponent<Rigidbody2D>();
        rope.gameObject.SetActive(true);
        EngineLoop.Frame(Dt);
        // Grabbing the middle chain is expected to enable the bottom chain's externalJoint, and
        // releasing the rope is expected to disable that joint again.
        v.SendMessage("OnTriggerEnter2D", chains[1].GetComponent<CircleCollider2D>());
        Assert.True(SceneManager.ropeControl.onRope);
        Assert.Equal(CharacterMovingMode.Rope, Mode(v));
        Assert.True(SceneManager.vikingControl.IsLocked);
        Assert.True(chains[2].GetComponent<Chain>().externalJoint.enabled);
        EngineLoop.Frame(Dt);
        CustomInput.PerformAction(InputAxises.ReleaseRope);
        Assert.False(SceneManager.ropeControl.onRope);
        Assert.False(SceneManager.vikingControl.IsLocked);
        Assert.False(chains[2].GetComponent<Chain>().externalJoint.enabled);
        // A grab right after the release is expected to fail, while a grab after 1.2 s more is
        // expected to succeed.
        v.SendMessage("OnTriggerEnter2D", chains[1].GetComponent<CircleCollider2D>());
        Assert.False(SceneManager.ropeControl.onRope);
        Play.Seconds(1.2f);
        v.SendMessage("OnTriggerEnter2D", chains[1].GetComponent<CircleCollider2D>());
        Assert.True(SceneManager.ropeControl.onRope);
    }
}
