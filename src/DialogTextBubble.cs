/*
 * Extends the dialog cloud with a text label whose alpha, and the cloud's scale, are tweened by
 * promise-returning animators. ShowFirstTime opens the cloud with the text hidden and reveals the
 * text once the cloud is open. ChangeText fades the text out, swaps the string, rescales to the
 * Resize component's target and fades back in. OnHide skips tweens still running and hides the
 * text at once.
 */
using UnityEngine;
using RSG;
using UnityEngine.UI;

public class DialogTextBubble : DialogBubble
{
    public Text text;
    public Resize resize;
    public Follow follow;

    FloatAnimator textAnimator;
    Vector3Animator sizeAnimator;

    /// <summary>
    /// Read by DialogUI to choose between first-time setup and ChangeText.
    /// </summary>
    public bool used = false;

    public void Init(string dialogText,Color color)
    {
        text.text = dialogText;
        text.color = color;
        text.gameObject.SetActive(true);

        used = true;    // used is true after Init for the first time
    }

    public override void Awake()
    {
        base.Awake();
        // The Resize component stays disabled; its scale is applied only through Resize and
        // InstantFit.
        resize = GetComponentInChildren<Resize>();
        if(resize != null)
        {
            resize.enabled = false;
        }
        follow = GetComponentInChildren<Follow>();
		// A zero duration makes the text fully transparent at once.
		HideText(0).Done();
    }

    #region Text
    public IPromise HideText(float duration = 0)
    {
        // HideText and ShowText pass the same textAnimator field, so both drive the one alpha
        // tween.
        return text.AnimateFloat(
            ref textAnimator,
            v => text.ChangeAlpha(v),
            () => text.color.a,
            0,
            duration);        
    }

    public IPromise ShowText(float duration = 0)
    {
        return text.AnimateFloat(
            ref textAnimator,
            v => text.ChangeAlpha(v),
            () => text.color.a,
            1,
            duration);
    }
    #endregion

    #region Size
    public IPromise Resize(float duration = 0)
    {
        if(resize == null)
        {
            return Promise.Resolved();
        }
        return resize.AnimateVector3(
            ref sizeAnimator,
            v => resize.transform.localScale = v,
            () => resize.transform.localScale,                     
            resize.TargetScale(),
            duration);
    }
    #endregion

    public IPromise ChangeText(string dialogText,float animationDuration)
    {
        return HideText(animationDuration)
        .Then(() =>
        {
            text.text = dialogText;
        })
        .Then(() => {
            // Short pause after the new text is set and before Resize reads the target scale.
            return TimeManager.Wait(0.05f);
        })
        .Then(()=>
        {
            return Resize(animationDuration);
        })
        .Then(()=>
        {
            return ShowText(animationDuration);
        });
    }

    public IPromise ShowFirstTime(string character)
    { // using in DialogUI
        return HideText()
        .Then(() =>
        {
            return Show(character);
        })
        .Then(()=>
        {
            if(isOpened)               // if bubble isn't closed during show
              return ShowText();
            return Promise.Resolved();
        });
    }

	public void InstantFit()
	{
		// Without a Resize component nothing is fitted, not even the follow position.
		if(resize != null)
		{
			resize.UpdateSize();
			follow.UpdatePosition();
		}
	}

    protected override void OnHide()
    {
        base.OnHide();
		UnityEngine.Debug.LogFormat("Hide Text Bubble");
        // Only tweens that are still animating are skipped; HideText then sets the alpha to 0 with
        // no duration.
        if(textAnimator != null && textAnimator.animating)
        {
            textAnimator.SkipAnimation();
        }
        if(sizeAnimator != null && sizeAnimator.animating)
        {
            sizeAnimator.SkipAnimation();
        }
        HideText();
    }
}
