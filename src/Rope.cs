/*
 * Keeps a rope built from chained rigidbodies in step with ropeLength. Each LateUpdate copies
 * chain positions into the LineRenderer. When ropeLength changes, it respaces every hinge, resizes
 * the colliders and retiles the texture. A controller riding the rope is then shifted so it keeps
 * its place as the rope grows or shrinks. GetNearestChain lets controllers pick which chain to
 * attach to.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class Rope : MonoBehaviour {

    public bool disableForControls = false;
    public bool autoSwing;
    public bool autoClimb;

    public RopeChain autoclimbTargetChain;

    public StayPoint rightJumpPoint;
    public StayPoint leftJumpPoint;

    /// <summary>
    /// Spacing between consecutive chains, found by dividing ropeLength by the number of gaps.
    /// </summary>
    public float ChainLength { get; private set; }
    public RopeChain rootChain, endChain;
    public LineRenderer lineRenderer;
    [SerializeField]
    private List<RopeChain> chains;
    [SerializeField]
    public float ropeLength;
    public bool isHeavy;

    public SimpleRopeControlBase onRopeController;

    [Range(0, 180)]
    public float maxChainAngle;
    /// <summary>
    /// Starts at 0, so a nonzero ropeLength triggers SetRopeLength on the first LateUpdate.
    /// </summary>
    private float lastRopeLength = 0;
    /// <summary>
    /// ChainLength from the previous frame, used to measure how much each gap changed.
    /// </summary>
    private float lastChainLength = 0;
    public float autoSwingTimer = 1.5f;

    [SerializeField]
    private float tilePerMeter = 1f;

	// Update is called once per frame
	void LateUpdate () {
        UpdateLineRendererPositions();
        if (ropeLength != lastRopeLength)
        {
            SetRopeLength(ropeLength);
        }
        // Runs after SetRopeLength, so ChainLength minus lastChainLength reflects this frame's
        // change.
        RecalculateControlPosition();
        lastRopeLength = ropeLength;
        lastChainLength = ChainLength;
	}

    private void RecalculateControlPosition()
    {
        if (onRopeController != null)
        {
            int currentIndex = chains.IndexOf(onRopeController.currentChain);
            // Each chain after the current one in the list adds one gap's change. For example,
            // with 10 chains, the controller on index 3 and each gap grown by 0.1, the shift is 6
            // × 0.1 = 0.6 along the chain's right axis.
            float offset = (chains.Count - currentIndex - 1) * (ChainLength -  lastChainLength);
            onRopeController.transform.position += onRopeController.currentChain.transform.right * offset;
            onRopeController.Realign();
        }
    }

    [ContextMenu("Update Line Renderer")]
    public void UpdateLineRendererPositions()
    {
        for (int i = 0; i < chains.Count; i++)
        {
            // Writes in reverse order, so chains[0] becomes the last vertex. The renderer needs at
            // least chains.Count positions.
            lineRenderer.SetPosition(chains.Count - i - 1, chains[i].transform.position);
        }
    }

    /// <summary>
    /// Linear scan for the closest chain to pos. On a tie the earlier chain wins, and an empty list
    /// returns null.
    /// </summary>
    public RopeChain GetNearestChain(Vector2 pos, RopeChain stopChain = null)
    {
        var maxDist = float.MaxValue;
        var resultChain = default(RopeChain);
        for (int i = 0; i < chains.Count; i++)
        {
            var currentDist = Vector2.Distance(chains[i].transform.position, pos);
            if (currentDist < maxDist)
            {
                maxDist = currentDist;
                resultChain = chains[i];
            }
        }
        return resultChain;
    }

    void SetRopeLength(float length)
    {
        ChainLength = CalculateChainLength(length, chains.Count);
        SetChainLenght(ChainLength);

        // The texture repeats once per tilePerMeter units, so a length of 6 with tilePerMeter 2
        // tiles three times.
        lineRenderer.material.mainTextureScale = new Vector2(length / tilePerMeter, lineRenderer.material.mainTextureScale.y);
    }

    float CalculateChainLength(float lenght, int chains)
    {
        // Divides by gaps, not chains: 5 chains and a length of 8 give 2 per gap.
        return lenght / (chains - 1);
    }

    void SetChainLenght(float lengthOfChain)
    {
        for (int i = 0; i < chains.Count; i++)
        {
            if (chains[i].joint != null)
            {
                chains[i].joint.anchor = Vector2.zero;
                // Pins this chain's origin to a point one chain length along the connected body's
                // negative local X, which sets their spacing.
                chains[i].joint.connectedAnchor = new Vector2(-(lengthOfChain), 0);
            }
            // The collider diameter equals the spacing, so neighbouring circles just touch.
            chains[i].collider.radius = lengthOfChain / 2;
        }
    }

    void SetChainMass(float mass)
    {
        for (int i = 0; i < chains.Count; i++)
        {
            if (chains[i].rigidBody != null)
            {
                chains[i].rigidBody.mass = mass;
            }
        }
    }
}
