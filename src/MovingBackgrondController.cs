/*
 * Scrolls a row of background tiles and recycles them when they leave a rectangular area, so the
 * row can scroll left without end. Move shifts every tile, then checks only the front tile of a
 * queue that starts in inspector array order. Once both edge points of that tile lie outside the
 * area, the tile is moved to sit right after the current tail and becomes the new tail. Scrolling
 * right shifts the tiles but recycles none.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovingBackgrondController : MonoBehaviour
{
    public Rect rectArea;

    public MovingBackground[] backgrounds;
    Queue<MovingBackground> bgrQueue;
    MovingBackground tailBgr;

    [SerializeField]
    float worldLeft, worldRight, worldTop, worldBottom;

    void Awake()
    {
        // The array's first element starts at the front of the queue and its last becomes the
        // tail, so the inspector order must run from left to right.
        bgrQueue = new Queue<MovingBackground>(backgrounds);
        tailBgr = backgrounds[backgrounds.Length - 1];
    }

    public void Move(Vector2 deltaMove)
    {
        for (int i = 0; i < backgrounds.Length; i++)
        {
            backgrounds[i].transform.localPosition += (Vector3)deltaMove;
        }

        if (deltaMove.x < 0)
        {
            MovingBackground top = bgrQueue.Peek();
            if (!AreaContains(top.leftPoint.transform.position) && !AreaContains(top.rightPoint.transform.position))
            {
                top = bgrQueue.Dequeue();
                // The gap is measured in the controller's local space. With the tail's right point
                // at x 30 and the front tile's left point at x -20, the tile moves 50, so the two
                // points meet.
                float deltaX = transform.InverseTransformPoint(tailBgr.rightPoint.transform.position).x - transform.InverseTransformPoint(top.leftPoint.transform.position).x;
                top.transform.localPosition += new Vector3(deltaX, 0, 0);
                bgrQueue.Enqueue(top);
                tailBgr = top;
            }
        }
        else if (deltaMove.x > 0)
        {
            Debug.Log("Move to the right");
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(1, 0, 0, 0.5f);

        Gizmos.DrawCube(transform.position + new Vector3(rectArea.x,rectArea.y), new Vector2(rectArea.width, rectArea.height));

        // World bounds are filled here too, so they can be inspected in the editor.
        UpdateWorldBounds();
    }

    void UpdateWorldBounds()
    {
        worldLeft = transform.position.x + rectArea.x - rectArea.width / 2f;
        worldRight = transform.position.x + rectArea.x + rectArea.width / 2f;
        worldTop = transform.position.y + rectArea.y + rectArea.height / 2f;
        worldBottom = transform.position.y + rectArea.y - rectArea.height / 2f;
    }

    bool AreaContains(Vector3 position)
    {
        UpdateWorldBounds();

        // The bounds are strict, so a point exactly on an edge counts as outside. With the
        // controller at x 10, rectArea.x 0 and a width of 20, x must lie between 0 and 20.
        return position.x > worldLeft && position.x < worldRight
            && position.y > worldBottom && position.y < worldTop;
    }

}
