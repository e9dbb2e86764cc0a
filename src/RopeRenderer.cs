/*
 * Draws a two-point line from startTarget to endTarget each LateUpdate. Texture tiling is set once
 * in Awake from the distance at that moment, so later stretching does not retile. RopeOffset lets
 * callers scroll the texture along the line.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class RopeRenderer : MonoBehaviour
{
    public GameObject startTarget;
    public GameObject endTarget;
    public LineRenderer lineRenderer;
    public float tilePerMeter = 1f;


    void Awake()
    {
        var ropeLenght = Vector2.Distance(startTarget.transform.position, endTarget.transform.position);
        // For example, targets 3 apart with tilePerMeter 1.5 give two repeats.
        lineRenderer.material.mainTextureScale = new Vector2(ropeLenght / tilePerMeter, lineRenderer.material.mainTextureScale.y);
    }

    public void RopeOffset(float offset)
    {
        lineRenderer.material.mainTextureOffset = new Vector2(offset, lineRenderer.material.mainTextureOffset.y);
    }

    void LateUpdate()
    {
        lineRenderer.SetPosition(0, startTarget.transform.position);
        // The end point takes the start's Z, so the line stays in one depth plane.
        lineRenderer.SetPosition(1, new Vector3(endTarget.transform.position.x, endTarget.transform.position.y, 
            startTarget.transform.position.z));
    }
}
