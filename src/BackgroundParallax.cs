/*
 * Moves background layers horizontally each frame so they follow the camera. Fixed backgrounds are
 * pinned to the camera's x while it is between their FixedBackground visibility edges.
 * Middleground and foreground layers are shifted by the camera's movement since the last frame,
 * multiplied by parallaxScale. Each layer is eased toward that target. The camera position is
 * remembered at the end of Update for the next frame's delta.
 */
using UnityEngine;

public class BackgroundParallax : MonoBehaviour
{
    public Transform[] fixedBackgrounds;
    public Transform[] middlegroundWithParallax;
    public Transform[] foregroundWithParallax;
    public float parallaxScale;
    public float parallaxReductionFactor;
    public float smoothing;
    public Transform currentCamera;
    /// <summary>
    /// Camera position from the previous frame; the parallax offset is computed from the change
    /// against it.
    /// </summary>
    private Vector3 previousCameraPosition;

    void Awake()
    {
        
    }

    void Start()
    {
        previousCameraPosition = currentCamera.position;
    }

    void Update()
    {
        // Positive when the camera moved left. For example, a move right by 2 with parallaxScale
        // 0.5 gives -1, pushing the layers left.
        float parallax = (previousCameraPosition.x - currentCamera.position.x) * parallaxScale;

        for (int i = 0; i < fixedBackgrounds.Length; i++)
        {
            // The FixedBackground component is looked up on this transform or one of its parents,
            // so each entry needs one somewhere up its hierarchy.
            FixedBackground fixedBackground = fixedBackgrounds[i].GetComponentInParent<FixedBackground>();;
            if (fixedBackground.visibilityLeftEdge.x < currentCamera.position.x)
            {
                if (currentCamera.position.x < fixedBackground.visibilityRightEdge.x)
                {
                    // Tracks the camera only while the camera's x is strictly between the two
                    // edges; outside that range the background keeps its last position.
                    Vector3 fbBackpos = new Vector3(currentCamera.position.x - fixedBackground.leftOffset +
                                                    fixedBackground.rightOffset,
                        fixedBackgrounds[i].position.y,
                        fixedBackgrounds[i].position.z);
                    fixedBackgrounds[i].position = fbBackpos;
                }
            }
        }
        
        for (int i = 0; i < middlegroundWithParallax.Length; i++)
        {
            // Layer i gets the offset times (i * parallaxReductionFactor + 1). With a factor of
            // 0.5, layer 0 moves by 1x the offset and layer 2 by 2x.
            float backgroundTargetPosX = middlegroundWithParallax[i].position.x + (parallax * (i * parallaxReductionFactor + 1));
            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, middlegroundWithParallax[i].position.y,
                middlegroundWithParallax[i].position.z);
            // Only smoothing * deltaTime of the way to the target is applied, and the target is
            // recomputed from the new position each frame.
            middlegroundWithParallax[i].position =
                Vector3.Lerp(middlegroundWithParallax[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
        }

        for (int i = 0; i < foregroundWithParallax.Length; i++)
        {
            float backgroundTargetPosX = foregroundWithParallax[i].position.x + (parallax * (i * parallaxReductionFactor + 1));
            Vector3 backgroundTargetPos = new Vector3(backgroundTargetPosX, foregroundWithParallax[i].position.y,
                foregroundWithParallax[i].position.z);
            foregroundWithParallax[i].position =
                Vector3.Lerp(foregroundWithParallax[i].position, backgroundTargetPos, smoothing * Time.deltaTime);
        }

        // Saved after all layers have moved, so next frame's offset covers only one frame of
        // camera motion.
        previousCameraPosition = currentCamera.position;
    }
}
