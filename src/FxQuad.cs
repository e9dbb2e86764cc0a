/*
 * Scales a quad to cover the orthographic camera view, at Awake and every frame while it is shown.
 * Subclasses can extend Awake.
 */
using UnityEngine;

public class FxQuad : MonoBehaviour
{
    public Camera camera;

    [HideInInspector]
    public MeshRenderer renderer;
    
    
    protected virtual void Awake ()
    {
	    renderer = GetComponent<MeshRenderer>();
        FitToScreen();
    }
    
    public void SetActive(bool active)
    {
        renderer.enabled = active;
    }
    
    private void FitToScreen()
    {
        // For 1920x1080 the aspect is about 1.78. With orthographicSize 5 the height is 10, so the
        // scale is about 17.8 by 10.
        float screenAspect = (float) Screen.width / Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
	    
        transform.localScale = new Vector3(cameraHeight * screenAspect, cameraHeight, 1f);
    }
    
    private void LateUpdate ()
    {
	    // Refits only while visible, so a resolution change while hidden is picked up the next
	    // time it is shown.
	    if (renderer.enabled)
	    {
		    FitToScreen();
	    }
	}
}
