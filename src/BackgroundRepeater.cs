/*
 * Leapfrogs a sprite forward when the main camera has moved past it. The sprite's width is read
 * once at Start.
 */
using UnityEngine;

public class BackgroundRepeater : MonoBehaviour
{
    private Transform cameraTransform;
    private float spriteWidth;

    void Start()
    {
        cameraTransform = Camera.main.transform;
        SpriteRenderer spriteRenderer = GetComponent<Renderer>() as SpriteRenderer;
        spriteWidth = spriteRenderer.sprite.bounds.size.x;
    }

    void Update()
    {
        // With width 10 at x 0 and the camera at 11, the test passes and the sprite jumps to x 20.
        if (transform.position.x + spriteWidth < cameraTransform.position.x)
        {
            Vector3 backgroundPosition = transform.position;
            backgroundPosition.x += 2.0f * spriteWidth;
            transform.position = backgroundPosition;
        }
    }
}
