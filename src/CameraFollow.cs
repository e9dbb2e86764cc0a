/****** Attach it to the camera ******/
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using System.Linq;

public class CameraFollow : DieWithGloryScript {
    /// <summary>
    /// Half-life in seconds for smoothing: SmoothlyChangeParameters closes half the gap to the
    /// target every 0.25 s whatever the frame rate.
    /// </summary>
    private const float smooth = 0.25f;
    private Vector2 shakeDisplace = new Vector2();
    private Vector3 distanceToFollowedObject;

    /// <summary>
    /// Rects that clamp the camera centre after smoothing each frame; the one nearest the followed
    /// object is used, narrowed for the current zoom.
    /// </summary>
    public List<Rect> strictBounds;
    /// <summary>
    /// Rects that clamp the target position before smoothing, narrowed for the desired zoom.
    /// </summary>
    public List<Rect> desiredBounds;

    public float standardCameraAspectX;
    public float standardCameraAspectY;
    public Vector2 viewportOffset;

    /// <summary>
    /// Half-size of the dead zone Lazy builds around the current position.
    /// </summary>
    private Vector2 margin = new Vector2(0.001f, 0.001f);

    public Vector2 currentPosition;
    public float currentZoom = 1.0f;

    public PriorityValueProvider<CameraOrder> orderProvider;
    private Transform FollowedObject { get { return orderProvider.GetValue().followedObject; } }
    private float DesiredZoom { get { return orderProvider.GetValue().desiredZoom; } }

    public Transform readonlyFollowedObject;

    public void InitBounds() {
        strictBounds = LevelBoundsHelper.GetCameraStrictBounds();
        desiredBounds = LevelBoundsHelper.GetCameraDesiredBounds();
    }

    /// <summary>
    /// Narrows baseBounds on every side by half the visible area at the given zoom, so the whole
    /// view stays inside once the centre is clamped to the result. Example: a 40-wide rect from x=0
    /// with a 20-wide view gives centres 10 to 30; a wider view than the rect leaves a zero-width
    /// rect at its middle.
    /// </summary>
    Rect BoundsForZoom(Rect baseBounds, float zoom) {
        var areaSizeForZoom = CalculateVisibleAreaSizeForZoom(zoom) / 2;
        var minAreaSize = new Vector3(Mathf.Min(areaSizeForZoom.x, baseBounds.width / 2),
                                      Mathf.Min(areaSizeForZoom.y, baseBounds.height / 2));
        return new Rect(
            baseBounds.xMin + minAreaSize.x,
            baseBounds.yMin + minAreaSize.y,
            baseBounds.width - 2 * minAreaSize.x,
            baseBounds.height - 2 * minAreaSize.y);
    }

    /// <summary>
    /// Picks the rect with the smallest Manhattan distance to the followed object; needs a
    /// non-empty list and a followed object.
    /// </summary>
    public Rect FindCurrentBounds(List<Rect> bounds) {
        return bounds.MinBy(b => Math3d.ManhattanDistance(FollowedObject.transform.position, b));
    }

    public override void Awake() {
        base.Awake();
        // Needs a VikingControl in the scene, and must come before anything that reads
        // FollowedObject.
        orderProvider = new PriorityValueProvider<CameraOrder>(new CameraOrder(FindObjectOfType<VikingControl>().transform));
        currentPosition = FollowedObject.position;
        InitBounds();
    }

    public override void Start() {
        base.Start();
        CreateCameraZoomers();
        // Coming back from death restores the saved camera position once and clears the flag;
        // otherwise the camera snaps onto the target.
        if (Singleton<GameDataManager>.Instance.returnCameraFromDeath) {
            transform.position = Singleton<GameDataManager>.Instance.cameraPosition;
            Singleton<GameDataManager>.Instance.returnCameraFromDeath = false;
        } else {
            PlaceToFollowedObject();
        }

        // Teleports and checkpoint loads snap the camera instead of letting it glide across.
        SceneManager.vikingControl.onTeleported += PlaceToFollowedObject;
        Singleton<LevelManager>.Instance.OnCheckPointLoaded += PlaceToFollowedObject;
    }

    private void CreateCameraZoomers() {
        Camera.FindObjectsOfType<Camera>().ToList().ForEach(camera => {
            if (camera.orthographic) {
                camera.gameObject.AddComponent<OrthographicCameraZoomer>();
            } else{ 
                camera.gameObject.AddComponent<PerspectiveCameraZoomer>();
            }
        });
    }

    private Vector2 Offset(Vector2 position) { 
        return position + viewportOffset.mult(CalculateVisibleAreaSize());
    }

    /// <summary>
    /// Leaves position as is while it stays within margin of currentPosition, and otherwise pushes
    /// it further by the overshoot. Example: currentPosition x=0 and position x=1 give displace 1,
    /// clamped 0.001, result 1.999.
    /// </summary>
    private Vector2 Lazy(Vector2 position) {
        Vector2 monetaryDisplace = position - currentPosition;
        Vector2 clamped = new Rect(-margin, 2 * margin).Clamp(monetaryDisplace);
        return position + monetaryDisplace - clamped;
    }

    private Vector2 Limited(List<Rect> bounds, Vector2 position, float zoom) {
        return BoundsForZoom(FindCurrentBounds(bounds), zoom).Clamp(position);
    }

    private Vector2 Shaked(Vector2 position) {
        return position + shakeDisplace;
    }

    private Vector2 DesiredPosition() {
        // The offset, dead zone and shake are applied first, so the shake is also kept inside the
        // desired bounds.
        var full = Limited(desiredBounds, Shaked(Lazy(Offset(FollowedObject.position))), DesiredZoom);
        return full;
    }

    /// <summary>
    /// Runs after Update so the target has already moved this frame; the stored distance is what
    /// ForceAlign restores.
    /// </summary>
    void LateUpdate() {
        readonlyFollowedObject = FollowedObject;
        if (FollowedObject != null) {
            SmoothlyChangeParameters();
            distanceToFollowedObject = FollowedObject.transform.position - transform.position;
        }
    }

    private void SmoothlyChangeParameters() {
        // Frame-rate independent factor: dt=0.25 gives 1-1/2=0.5, and dt=1/60 gives about 0.045.
        float realSmooth = 1 - 1 / Mathf.Pow(2, Time.deltaTime / smooth);
        currentZoom = Mathf.Lerp(currentZoom, DesiredZoom, realSmooth);
        currentPosition = Vector2.Lerp(currentPosition, DesiredPosition(), realSmooth);
        // The strict clamp uses the zoom just reached, not the desired one, and the camera keeps
        // its z.
        currentPosition = Limited(strictBounds, currentPosition, currentZoom);
        transform.position = currentPosition.xy0().change(z:transform.position.z);
    }

    public enum ShakeStyle { DEFAULT, FADING }

    public void Shake(float duration, float force, ShakeStyle style) {
        switch (style) {
            case ShakeStyle.DEFAULT: StartCoroutine(ShakeRoutine(duration, force));
                break;
            case ShakeStyle.FADING: StartCoroutine(FadingShakeRoutine(duration, force));
                break;
        }
    }

    /// <summary>
    /// Each frame draws a new random offset of up to force per axis; progress gains dt/duration, so
    /// the routine ends after about duration seconds and resets the offset.
    /// </summary>
    private IEnumerator ShakeRoutine(float duration, float force) {
        float progress = 0;

        while (progress < 1) {
            shakeDisplace = new Vector2(
                UnityEngine.Random.Range(-force, force),
                UnityEngine.Random.Range(-force, force)
            );
            progress += Time.deltaTime / duration;
            yield return new WaitForEndOfFrame();
        }

        shakeDisplace = Vector2.zero;
    }

    private IEnumerator FadingShakeRoutine(float duration, float force) {
        float progress = 0;

        while (progress < 1) {
            // Amplitude falls linearly with progress: force 2 at halfway gives up to 1.
            float fadeForce = force * (1 - progress);
            shakeDisplace = new Vector2(
                UnityEngine.Random.Range(-fadeForce, fadeForce),
                UnityEngine.Random.Range(-fadeForce, fadeForce)
            );
            progress += Time.deltaTime / duration;
            yield return new WaitForEndOfFrame();
        }

        shakeDisplace = Vector2.zero;
    }

    /// <summary>
    /// Snaps without smoothing, clamping to the nearest strict rect as is, without the zoom
    /// narrowing; resetting currentPosition makes later smoothing start from here.
    /// </summary>
    public void PlaceToFollowedObject() {
        if (FollowedObject != null) {
            float x = FollowedObject.transform.position.x;
            float y = FollowedObject.transform.position.y;

            FindCurrentBounds(strictBounds).Clamp(ref x, ref y);
            transform.position = new Vector3(x, y, transform.position.z);
            currentPosition = transform.position;
        }
    }

    public Vector3 CalculateVisibleAreaSize() {
        Vector3 leftBottom = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 0));
        Vector3 topRight = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1, 1));

        return new Vector3(
            Mathf.Abs(leftBottom.x - topRight.x),
            Mathf.Abs(leftBottom.y - topRight.y)
        );
    }

    public Vector3 CalculateVisibleAreaSizeForZoom(float zoom) {
        // Scales the current view by currentZoom/zoom: a 20-wide view at zoom 1 becomes 10 wide at
        // zoom 2.
        return CalculateVisibleAreaSize() * currentZoom / zoom;
    }

    /// <summary>
    /// Horizontal gap between the main camera's actual and reference half-widths: size 5 gives 8.89
    /// at 16:9 and 6.67 at a 4:3 reference, so 2.22.
    /// </summary>
    public float CalculateResolutionXOffset() {
        float size = Camera.main.orthographicSize;
        float xSize = Camera.main.aspect * size;
        float xSizeRefernce = (standardCameraAspectX / standardCameraAspectY) * size;

        return Mathf.Abs(xSize - xSizeRefernce);
    }

    /// <summary>
    /// Keeps the offset recorded in the last LateUpdate, so the camera moves together with a
    /// jumping target and does not glide.
    /// </summary>
    public void ForceAlign() {
        if (FollowedObject != null) {
            transform.position = new Vector3(FollowedObject.transform.position.x - distanceToFollowedObject.x,
                FollowedObject.transform.position.y - distanceToFollowedObject.y, transform.position.z);
            currentPosition = transform.position.xy();
        }
    }

    public void ChangeOffsetSmoothly(Vector2 offset, float time) {
        StartCoroutine(ChangeOffsetSmoothlyRoutine(offset, time));
    }

    private IEnumerator ChangeOffsetSmoothlyRoutine(Vector2 offset, float time) {
        float progress = 0;
        Vector2 initialOffset = viewportOffset;

        while (progress <= 1) {
            viewportOffset = Vector2.Lerp(initialOffset, offset, progress);

            progress += Time.deltaTime / time;
            yield return new WaitForEndOfFrame();
        }

        viewportOffset = offset;
    }

    void OnDisable() {
        if (Singleton<LevelManager>.Instance != null) {
            Singleton<LevelManager>.Instance.OnCheckPointLoaded -= PlaceToFollowedObject;
        }
    }
}
