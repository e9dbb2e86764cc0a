// Stand-in for TouchKit's manager: each frame it turns the engine's touches (or the mouse) into TKTouch objects and feeds the recognizers.
using System.Collections.Generic;
using UnityEngine;

public class TouchKit : MonoBehaviour
{
    private const int MouseFingerId = -1;
    private const float DefaultDpi = 160f;

    private static TouchKit _instance;
    private readonly List<TKAbstractGestureRecognizer> _recognizers = new List<TKAbstractGestureRecognizer>();
    // Live touches by finger id: a touch keeps its TKTouch object from Began to Ended.
    private readonly Dictionary<int, TKTouch> _liveTouches = new Dictionary<int, TKTouch>();

    public static TouchKit instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("TouchKit");
                _instance = go.AddComponent<TouchKit>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    public float ScreenPixelsPerCm
    {
        get { return (Screen.dpi > 0f ? Screen.dpi : DefaultDpi) / 2.54f; }
    }

    /// <summary>
    /// Unlike the library, nothing is scaled for a design-time resolution, so boundary frames stay
    /// in raw screen pixels.
    /// </summary>
    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        var kit = instance;
        if (kit._recognizers.Contains(recognizer)) return;
        // Touches that ended while the recognizer was not registered are dropped.
        recognizer._trackingTouches.RemoveAll(t => !kit._liveTouches.ContainsValue(t));
        if (recognizer._trackingTouches.Count == 0) recognizer.reset();
        kit._recognizers.Add(recognizer);
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (_instance != null) _instance._recognizers.Remove(recognizer);
    }

    public static void removeAllGestureRecognizers()
    {
        if (_instance != null) _instance._recognizers.Clear();
    }

    private void Update()
    {
        var touches = CollectTouches();
        if (touches.Count == 0) return;
        var began = touches.FindAll(t => t.phase == TouchPhase.Began);
        var moved = touches.FindAll(t => t.phase == TouchPhase.Moved);
        var ended = touches.FindAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        // A copy: listeners may add or remove recognizers while touches are handed out.
        foreach (var r in _recognizers.ToArray())
        {
            if (!_recognizers.Contains(r)) continue;
            if (began.Count > 0) r.touchesBegan(began);
            var mine = moved.FindAll(t => r._trackingTouches.Contains(t));
            if (mine.Count > 0) r.touchesMoved(mine);
            mine = ended.FindAll(t => r._trackingTouches.Contains(t));
            if (mine.Count > 0) r.touchesEnded(mine);
        }
        foreach (var t in ended) _liveTouches.Remove(t.fingerId);
    }

    private List<TKTouch> CollectTouches()
    {
        var result = new List<TKTouch>();
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                result.Add(Track(touch.fingerId, touch.position, touch.phase));
            }
            return result;
        }
        // The left mouse button acts as one finger when there are no touches.
        Vector2 mouse = Input.mousePosition;
        // The library reads the mouse only when its simulateTouches option is set; here the mouse
        // is always read.
        if (Input.GetMouseButtonDown(0)) result.Add(Track(MouseFingerId, mouse, TouchPhase.Began));
        else if (Input.GetMouseButtonUp(0)) result.Add(Track(MouseFingerId, mouse, TouchPhase.Ended));
        else if (Input.GetMouseButton(0))
        {
            TKTouch last;
            bool still = _liveTouches.TryGetValue(MouseFingerId, out last) && last.position == mouse;
            result.Add(Track(MouseFingerId, mouse, still ? TouchPhase.Stationary : TouchPhase.Moved));
        }
        return result;
    }

    private TKTouch Track(int fingerId, Vector2 position, TouchPhase phase)
    {
        TKTouch touch;
        if (phase == TouchPhase.Began || !_liveTouches.TryGetValue(fingerId, out touch))
        {
            touch = new TKTouch(fingerId);
            _liveTouches[fingerId] = touch;
        }
        touch.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : position - touch.position;
        touch.position = position;
        touch.phase = phase;
        return touch;
    }
}
