/*
 * Makes a mesh flicker by fading its material alpha toward random targets between 0.15 and 0.45,
 * each fade taking 0.45 seconds of game time, and it repeats without end.
 */
using System.Collections;
using UnityEngine;

public class Blow : MonoBehaviour
{
    private Material material;

    private void Start()
    {
        material = GetComponent<MeshRenderer>().material;

        StartCoroutine(ChangeAlphaRandomly(0.15f, 0.45f));
    }

    private void ChangeAlpha(float alpha)
    {
        var color = material.color;
        color.a = alpha;
        material.color = color;
    }

    private IEnumerator ChangeAlphaRandomly(float alphaMin, float alphaMax)
    {
        while (true)
        {
            var nextAlpha = Random.Range(alphaMin, alphaMax);

            yield return StartCoroutine(ChangeAlphaSlowly(nextAlpha));
        }
    }

    private IEnumerator ChangeAlphaSlowly(float alpha)
    {
        var alphaStart = material.color.a;
        var startTime = TimeManager.GameTime();
        var duration = 0.45f;

        // Mathf.Lerp clamps its factor to 1, so once the duration has passed the alpha equals the
        // target exactly and the loop exits.
        while (material.color.a != alpha)
        {
            ChangeAlpha(Mathf.Lerp(alphaStart, alpha, (TimeManager.GameTime() - startTime) / duration));
            yield return null;
        }
    }
    
    private void OnDisable()
    {
        // Leaves the mesh fully transparent while this component is disabled.
        ChangeAlpha(0);
    }
}
