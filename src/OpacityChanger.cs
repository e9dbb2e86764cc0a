/*
 * Base for components that fade a group of meshes out or back in. Subclasses call ChangeOpacity
 * with the wanted hidden state. A change stops any fade in progress and starts a coroutine that
 * moves opacity toward minOpacity or maxOpacity at 2 units a second from wherever it stood.
 */
using UnityEngine;
using System.Collections;

public abstract class OpacityChanger : MonoBehaviour
{
    public float maxOpacity = 1f;
    public float minOpacity;

    private bool isHided;
    private bool isInitialized;
    private float opacity = 1f;
    private const float OPACITY_SPEED = 2f;

    private Color materialColor;
    [SerializeField]
    private MeshRenderer[] renderers;
    private Material[] groupMaterials;

    protected virtual void Start()
    {
        // An empty inspector list falls back to all child MeshRenderers, and each gets its own
        // material instance.
        renderers = (renderers == null || renderers.Length == 0) ? GetComponentsInChildren<MeshRenderer>() : renderers;
        groupMaterials = new Material[renderers.Length];
        for (int i = 0; i < renderers.Length; i++)
        {
            groupMaterials[i] = renderers[i].material;
        }
    }

    protected void ChangeOpacity(bool hide)
    {
        if (hide != isHided)
        {
            isHided = hide;
            StopAllCoroutines();
            if (isHided)
            {
                // A hide requested on the very first call applies at once instead of fading, so an
                // object that starts hidden is at zero from the first frame.
                if (isInitialized)
                {
                    StartCoroutine(HideRoutine());
                }
                else
                {
                    opacity = 0;
                    SetGroupAlpha(opacity);
                }
            }
            else
            {
                StartCoroutine(ShowRoutine());
            }
        }
        isInitialized = true;
    }

    IEnumerator HideRoutine()
    {
        // Runs until opacity drops below minOpacity, which takes about half a second from 1 to 0.
        while (opacity >= minOpacity)
        {
            opacity -= Time.deltaTime * OPACITY_SPEED;
            SetGroupAlpha(opacity);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator ShowRoutine()
    {
        while (opacity <= maxOpacity)
        {
            opacity += Time.deltaTime * OPACITY_SPEED;
            SetGroupAlpha(opacity);
            yield return new WaitForEndOfFrame();
        }
    }

    void SetGroupAlpha(float alpha)
    {
        for (int i = 0; i < groupMaterials.Length; i++)
        {
            groupMaterials[i].ChangeAlpha(alpha);
        }
    }
}
