/*
 * Draws a wavy line from this object to a target with a LineRenderer and scrolls its texture along
 * it. PlayEffect stops any running routine and starts a new one. The routine moves the texture's x
 * offset from -1 to 1, taking about two seconds at speed 1, and rebuilds the line every frame so
 * it follows both moving ends.
 */
using UnityEngine;
using System.Collections;

public class StealSoulEffect : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public AnimationCurve distortionCurve;
    int vertexCount;

    const int VERTEX_PER_METER = 3; // количество вершин на метр линии
    const float ANIMATION_SPEED = 1.0f;

    GameObject target;


    public void PlayEffect(GameObject target)
    {
        this.target = target;
        BuildMesh();
        StopAllCoroutines();
        StartCoroutine(AnimationRoutine());
    }

    private IEnumerator AnimationRoutine()
    {
        lineRenderer.material.mainTextureOffset = new Vector2(-1, 0);
        float animationProgress = -1.0f;
        while (animationProgress <= 1.0f)
        {
            lineRenderer.material.mainTextureOffset = new Vector2(animationProgress, 0);
            animationProgress += Time.deltaTime * ANIMATION_SPEED;
            BuildMesh();
            yield return new WaitForEndOfFrame();
        }
        target = null;
    }

    void BuildMesh()
    {
        Vector2 direction = target.transform.position - transform.position;
        float ang = Vector2.Angle(Vector2.left, direction) * Mathf.Deg2Rad;

        // Three vertices per meter, truncated: a 2.5 m span gives 7 vertices, and a span under a
        // third of a meter gives none.
        vertexCount = (int)(direction.magnitude * VERTEX_PER_METER);
        lineRenderer.SetVertexCount(vertexCount);

        for (int i = 0; i < vertexCount; i++)
        {
            float progress = (float)i / vertexCount;

            float offset = distortionCurve.Evaluate(progress);
            // The curve's offset is scaled by the cosine of the angle from the left direction, so
            // it is full for a horizontal line and zero for a vertical one.
            Vector3 offsetVector = new Vector3(0, offset * Mathf.Cos(ang), 0);
            lineRenderer.SetPosition(i, Vector3.Lerp(transform.position, target.transform.position, progress) + offsetVector);
        }
    }

    //***********************************************************
}
