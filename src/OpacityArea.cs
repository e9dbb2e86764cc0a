/*
 * Fades its meshes out while SceneManager.viking is inside a rectangle placed relative to the
 * object, and back in when it leaves.
 */
using UnityEngine;

public class OpacityArea : OpacityChanger
{

    public Rect rectArea = new Rect();
    [SerializeField]
    private float worldLeft, worldRight, worldTop, worldBottom;

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);
        Gizmos.DrawCube(transform.position + new Vector3(rectArea.x, rectArea.y, 0), new Vector2(rectArea.width, rectArea.height));
        // rectArea.x and y offset the centre. The world edges are refreshed only here, when the
        // gizmo draws for a selected object in the editor, and are serialized for use at runtime.
        worldLeft = transform.position.x + rectArea.x - rectArea.width / 2;
        worldRight = transform.position.x + rectArea.x + rectArea.width / 2;
        worldTop = transform.position.y + rectArea.y + rectArea.height / 2;
        worldBottom = transform.position.y + rectArea.y - rectArea.height / 2;
    }

    protected virtual void LateUpdate()
    {
        ChangeOpacity(AreaContains(SceneManager.viking.transform.position));
    }

    private bool AreaContains(Vector3 position)
    {
        return (position.x > worldLeft && position.x < worldRight && position.y > worldBottom && position.y < worldTop);
    }


}
