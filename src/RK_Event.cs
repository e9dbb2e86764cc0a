/*
 * Controls the alpha of the shared material of the object named RK_Body_1. Awake, OpacityNormal
 * and OnDestroy force it opaque, and OpacityFade fades it to transparent over 0.3 seconds of game
 * time. Because the material is shared, every renderer using it changes too.
 */
using System.Collections;
using UnityEngine;

public class RK_Event : MonoBehaviour
{
    private Material RKMaterial;

    void Awake()
    {
        RKMaterial = GameObject.Find("RK_Body_1").GetComponent<Renderer>().sharedMaterial;
        RKMaterial.ChangeAlpha(1);
    }

    void Update()
    {
        
    }

    IEnumerator SlowlyChangeMaterialAlpha(float from, float to, float duration=0.3f, float delay=0f)
    {
        float beginTime = TimeManager.GameTime() + delay;
        while (true)
        {
            yield return null;
            // Lerp clamps its fraction, so alpha stays at from during the delay; with a 0.3-second
            // duration, 0.15 seconds in gives 0.5.
            RKMaterial.ChangeAlpha(Mathf.Lerp(from, to, (TimeManager.GameTime() - beginTime) / duration));
            if (TimeManager.GameTime() > beginTime + duration) 
            {
                yield break;
            }
        }
    }

    public void OpacityFade()
    {
        StartCoroutine(SlowlyChangeMaterialAlpha(1, 0, 0.3f, 0));
    }

    public void OpacityNormal()
    {
        RKMaterial.ChangeAlpha(1);
    }

    protected void OnDestroy()
    {
        RKMaterial.ChangeAlpha(1);
    }
}
