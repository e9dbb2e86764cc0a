/*
 * Torch whose burning state lives in its animator and which fades the house shadow: lighting it
 * fades the shadow out, and putting it out fades the shadow back in. Fades run as savable
 * coroutines registered by name, and the shadow alpha is persisted.
 */
using System.Collections;
using UnityEngine;

public class Torch : DieWithGloryScript
{

    public bool Burning
    {
        get { return animator.GetBool("Burning"); }
    }
    Animator animator;

    Material houseShadowMaterial;

    protected override void LoadFromState(ScriptState scriptState)
    {
        base.LoadFromState(scriptState);

        // These names and parameters match those used in Ignite and Extinguish, so a restored fade
        // runs the same way as the one that was saved.
        LoadCoroutine("SlowlyChangeShadowAlphaDown", state => 
            SlowlyChangeShadowAlpha(state, from: 1, to: 0));

        LoadCoroutine("SlowlyChangeShadowAlphaUp", state =>
            SlowlyChangeShadowAlpha(state, from: 0, to: 1, delay: 0.2f));
    }


    // Use this for initialization
    public override void Start()
    {
        animator = GetComponent<Animator>();

        var houseShadowRenderer = GameObject.Find("HouseShadow").GetComponent<Renderer>();

        SharedMaterialChanger.ChangeSharedMaterial(houseShadowRenderer);
        
        houseShadowMaterial = houseShadowRenderer.sharedMaterial;

        var alpha = this.Persist(
            "houseShadowMaterial.color.a",
            () => houseShadowMaterial.color.a, houseShadowMaterial.color.a);

        houseShadowMaterial.ChangeAlpha(alpha);

        base.Start();
    }

    public void Ignite()
    {
        animator.SetBool("Burning", true);
        LevelManager.SetFact(Fact.DarkInRoom, false);

        StartSavableCoroutine(
            state => SlowlyChangeShadowAlpha(state, from: 1, to: 0),
            "SlowlyChangeShadowAlphaDown");
    }

    public void Extinguish()
    {
        animator.SetBool("Burning", false);
        LevelManager.SetFact(Fact.DarkInRoom, true);

        StartSavableCoroutine(
            state => SlowlyChangeShadowAlpha(state, from: 0, to: 1, delay: 0.2f),
            "SlowlyChangeShadowAlphaUp");
    }
    
    IEnumerator SlowlyChangeShadowAlpha(CoroutineState coroutineState, 
        float @from, float to, float duration = 1.0f, float delay = 0.0f)
    {
        // Timing is measured from coroutineState.startTime plus delay, not from when this call
        // began. Lerp clamps, so alpha stays at from during the delay. For example, from 0 to 1
        // with a delay of 0.2 gives 0.5 at 0.7 s, and the loop ends after 1.2 s.
        var beginTime = coroutineState.startTime + delay;
        
        do
        {
            yield return null;

            var alpha =
                Mathf.Lerp(@from, to, (TimeManager.GameTime() - beginTime)/duration);

            houseShadowMaterial.ChangeAlpha(alpha);

        } while (TimeManager.GameTime() <= beginTime + duration);

        FinishSavableCoroutine(coroutineState);
    }

    protected void OnDestroy()
    {
        StopAllCoroutines();
        houseShadowMaterial.ChangeAlpha(0);
    }
}
