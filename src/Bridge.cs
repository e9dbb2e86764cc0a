/*
 * Keeps the bridge's chain joints, collider sizes and line texture tiling in step with ropeLength,
 * and draws the line through the chain positions. LateUpdate refreshes the line every frame. It
 * only recomputes the chain length when ropeLength differs from the value seen in the previous
 * frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Sizes the bridge chains to the rope length.
/// Also it control LineRenderer for bridge.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class Bridge : MonoBehaviour
{
    public BridgeChain rootChain;
    public BridgeChain endChain;
    public LineRenderer lineRenderer;
    /// <summary>
    /// Length of one segment between neighbouring chains, as last computed from ropeLength.
    /// </summary>
    public float ChainLenght { get; private set; }
    [SerializeField]
    private List<BridgeChain> chains;
    [SerializeField]
    public float ropeLength;
    [SerializeField]
    private float tilePerMeter = 1;
    [Range(0, 360)]
    public float maxChainAngle;

    /// <summary>
    /// Starts at 0, so a non-zero ropeLength is applied on the first LateUpdate.
    /// </summary>
    private float lastRopeLength;

    void LateUpdate()
    {
        UpdateLineRendererPositions();
        if (ropeLength != lastRopeLength)
        {
            SetRopeLength(ropeLength);
        }
        lastRopeLength = ropeLength;
    }

    public void UpdateLineRendererPositions()
    {
        for (int i = 0; i < chains.Count; i++)
        {
            // Chains are written in reverse, so chain 0 becomes the last line vertex. The
            // LineRenderer needs at least chains.Count positions.
            lineRenderer.SetPosition(chains.Count - i - 1, chains[i].transform.position);
        }
    }

    private void SetRopeLength(float length)
    {
        // The rope is split into Count - 1 gaps between Count chains. For example, 10 units over 5
        // chains gives 2.5 per segment.
        ChainLenght = CalculateChainLength(length, chains.Count);
        SetChainLenght(ChainLenght);
        // Tiles the texture horizontally as length / tilePerMeter. A length of 10 with
        // tilePerMeter 1 gives 10 repeats.
        lineRenderer.material.mainTextureScale = new Vector2(length / tilePerMeter, lineRenderer.material.mainTextureScale.y);
    }

    private float CalculateChainLength(float lenght, int chains)
    {
        return lenght / ( chains - 1 );
    }

    private void SetChainLenght(float lengthOfChain)
    {
        for (int i = 0; i < chains.Count; i++)
        {
            if (chains[i].joint != null)
            {
                chains[i].joint.anchor = Vector2.zero;
                // Each joint connects one segment length back along local x, which spaces the
                // chains by lengthOfChain.
                chains[i].joint.connectedAnchor = new Vector2(-lengthOfChain, 0);
            }         
            // Runs for every chain, including those without a joint.
            chains[i].SeSize(lengthOfChain);
        }
    }

    private void SetChainMass(float mass)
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
