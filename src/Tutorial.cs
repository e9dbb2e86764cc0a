/*
 * Drives the tutorial pointer through static state shared by every method. OnSceneLoaded re-caches
 * the pointer and its child marks for the new scene, hides it, and waits for the viking to finish
 * the level-start thought. It then shows a tap gesture until the viking first moves. A dialog
 * result of "tutorial float" shows a long-tap gesture until the floating platform reports flying
 * up. Point and TapTo place the pointer beside a target, turn it toward a direction and let it
 * follow.
 */
using System;
using UnityEngine;

public static class Tutorial
{
    private static GameObject pointer = null;
    private static Animator pointerAnimator;
    private static Transform from, to, tapCircle;
    private static Follow pointerFollow;
    private static Transform gesturePosition;
    private static bool initialized;

    public static void OnSceneLoaded()
    {
        if (!initialized)
        {
            Init();
        }

        FindSceneObjects();
        InitSceneObjects();

        // Declared before assignment so the lambda can refer to itself and unsubscribe, because C#
        // forbids using a local inside its own initializer.
        Action<string> afterLevelStartThought = null;
        afterLevelStartThought = result =>
        {
            if (result.Equals(Thoughts.LEVEL1_START.GetStringValue()))
            {
                PointAndClickTutorial();
                SceneManager.viking.GetComponent<Move>().onUse += OnMoved;
                // Only the matching thought removes the handler; other thoughts leave it
                // subscribed.
                SceneManager.viking.GetComponent<ThinkingCharacter>().onEndThinking -= afterLevelStartThought;
            }
        };
        SceneManager.viking.GetComponent<ThinkingCharacter>().onEndThinking += afterLevelStartThought;
    }

    /// <summary>
    /// Must run before any gesture method, since they all use these cached references;
    /// GameObject.Find needs an active object named GesturePosition.
    /// </summary>
    static void FindSceneObjects()
    {
        pointer = UIManager.Instance.Pointer;
        from = pointer.transform.Find("From");
        to = pointer.transform.Find("To");
        tapCircle = pointer.transform.Find("TapCircle");
        pointerAnimator = pointer.GetComponent<Animator>();
        pointerFollow = pointer.GetComponent<Follow>();
        gesturePosition = GameObject.Find("GesturePosition").transform;
    }

    static void InitSceneObjects()
    {
        HidePointer();
    }

    static void Init()
    {
        DialogManager.onResultEvent += dialogResult =>
        {
            if (dialogResult == "tutorial float")
            {
                Float();
            }
        };
    }

    public static void PointAndClickTutorial()
    {
        ShowGesture("tap");
    }

    public static void OnMoved()
    {
        HidePointer();
        SceneManager.viking.GetComponent<Move>().onUse -= OnMoved;
    }
    

    static void Float()
    {
        ShowGesture("long_tap");
        var flatform = UnityEngine.Object.FindObjectOfType<VikingFloatingPlatform>();
        if (flatform != null)
        {
            flatform.onFlyingUp += OnFlyingUp;
        }
    }

    static void OnFlyingUp()
    {
        HidePointer();
        var flatform = UnityEngine.Object.FindObjectOfType<VikingFloatingPlatform>();
        if (flatform != null)
        {
            flatform.onFlyingUp -= OnFlyingUp;
        }

    }

    static void PointItemIcon(ItemName itemName)
    {
        // Requires the inventory to hold an item with this name.
        var icon = SceneManager.inventory.items.Find(item => item.itemType.name == itemName).icon;
        Point(icon, Vector2.up);
    }

    static void TapItemIcon(ItemName itemName)
    {
        var icon = SceneManager.inventory.items.Find(item => item.itemType.name == itemName).icon;
        TapTo(icon, Vector2.up);
    }

    static void ShowGesture(string jesture)
    {
        ShowPointer();
        // Clears any follow target and rotation left by a positioned gesture before placing the
        // pointer at the fixed gesture spot.
        DropFollowingAndRotation();
        pointerAnimator.Play(jesture);
        pointer.transform.position = gesturePosition.position;
    }

    static void Point(GameObject target, Vector2 direction, float gap = 0)
    {
        GestureWithPosition("sign", target, direction, gap, to);
    }

    static void TapTo(GameObject target, Vector2 direction, float gap = 0, bool light = true)
    {
        GestureWithPosition("tap", target, direction, gap, tapCircle, light);        
    }

    static void GestureWithPosition(string gesture, GameObject target, Vector2 direction, float gap, Transform placeBy, bool light = true)
    {
        ShowPointer();
        pointerAnimator.Play(gesture);

        // The From-to-placeBy vector is the pointer's current pointing axis; because it is
        // measured in world space, the relative Rotate turns that axis onto direction whatever
        // rotation the pointer already had.
        Vector3 translation = placeBy.position - from.position;
        float angle = Extensions.PolarAngle(direction) - Extensions.PolarAngle(translation.xy());
        pointer.transform.Rotate(Vector3.forward * angle);
        // The pointer sits gap units back from the target, against direction: gap 2 with direction
        // up puts it 2 units below.
        pointer.transform.position = target.transform.position - direction.xy0().normalized * gap;

        pointerFollow.enabled = true;
        pointerFollow.target = target.transform;
        pointerFollow.delta = -direction.xy0().normalized * gap;

        if (light)
        {
            LightOverFadeHelper.LightOverFade(target);
        }
    }

    public static void ShowPointer()
    {       
        pointer.SetActive(true);
    }

    static void HidePointer()
    {
        pointer.SetActive(false);
        // Also stops following, so a hidden pointer is not left tracking an earlier target.
        DropFollowingAndRotation();
    }

    static void DropFollowingAndRotation()
    {
        pointerFollow.enabled = false;
        pointer.transform.localRotation = Quaternion.identity;
    }
}
