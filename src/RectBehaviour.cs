/*
 * Holds a rectangle placed relative to this transform, with rectArea.x and rectArea.y as the
 * centre offset. Its world edges are computed only inside OnDrawGizmosSelected and stored in
 * serialized fields. AreaContains therefore tests against the edges as they were when the gizmo
 * was last drawn for a selected object.
 */
using UnityEngine;

public class RectBehaviour : MonoBehaviour 
{
	public Rect rectArea; 

    [SerializeField] private float worldLeft;
    [SerializeField] private float worldRight;
    [SerializeField] private float worldTop;
    [SerializeField] private float worldBottom;

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(transform.position + new Vector3(rectArea.x, rectArea.y,0), new Vector2(rectArea.width, rectArea.height));

        // For example, a position x of 10, rect x of 1 and width 4 give a left edge of 9 and a
        // right edge of 13.
        worldLeft = transform.position.x + rectArea.x - rectArea.width / 2;
        worldRight = transform.position.x + rectArea.x + rectArea.width / 2;
        worldTop = transform.position.y + rectArea.y + rectArea.height / 2;
        worldBottom = transform.position.y + rectArea.y - rectArea.height / 2;
    }

    public bool AreaContains(Vector3 position)
    {
        // The comparisons are strict, so points exactly on an edge count as outside.
        return position.x > worldLeft && position.x < worldRight && position.y > worldBottom && position.y < worldTop;
    }
}
