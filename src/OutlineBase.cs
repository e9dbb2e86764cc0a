/*
 * Shared highlighting logic for outline components. Subclasses set up in Init, which Awake calls,
 * and implement SwitchVisibility. ShowHighlighting waits until any blink ends before applying a
 * state. Blink toggles the outline off and on every 0.1 s for about 0.3 s and leaves it visible.
 * Both do nothing while disable is set or the object is inactive in the hierarchy.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Collections;


public abstract class OutlineBase : MonoBehaviour
{
    const float BLINK_DURATION = .3f, BLINK_PERIOD = .1f;

    [SerializeField]
    bool disable;

    bool isBlinking = false;
    Coroutine blinkRoutine;


    void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {

    }

    public void ShowHighlighting(bool visible)
    {
        // Unity cannot start a coroutine on an inactive object, so the request is dropped.
        if (disable || !gameObject.activeInHierarchy)
        {
            return;
        }
        StartCoroutine(VisibilityRoutine(visible));
    }

    IEnumerator VisibilityRoutine(bool visible)
    {
        // Polls once per frame so a show or hide request does not cut into a running blink.
        while(isBlinking)
        {
            yield return new WaitForEndOfFrame();
        }
        SwitchVisibility(visible);
    }

    public virtual void SwitchVisibility(bool visible)
    {

    }

    public void Blink()
    {
        if (disable || !gameObject.activeInHierarchy)
        {
            return;
        }

        // A new blink restarts the old one. The outline is hidden first so it starts from the off
        // state.
        if (isBlinking && blinkRoutine != null)
        {
            StopCoroutine(blinkRoutine);
            SwitchVisibility(false);
        }
        blinkRoutine = StartCoroutine(BlinkRoutine());
    }

    IEnumerator BlinkRoutine()
    {
        float timer = 0f;
        bool visibility = false;
        isBlinking = true;

        // The timer steps by BLINK_PERIOD per toggle, starting hidden, so there are about four
        // toggles before the loop ends.
        while (timer <= BLINK_DURATION)
        {
            SwitchVisibility(visibility);

            timer += BLINK_PERIOD;
            visibility = !visibility;

            yield return new WaitForSeconds(BLINK_PERIOD);
        }
        // A blink always ends visible, whatever state was shown before it.
        SwitchVisibility(true);
        isBlinking = false;
    }

}
