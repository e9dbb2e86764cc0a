/*
 * Draws a LineRenderer outline through a row of chain objects while highlighted. There is one
 * vertex per chain, each offset by Z_OFFSET in z. The two end vertices are pushed outward along
 * the last segment by endsOffset. Hiding disables both the line and this component, which stops
 * the LateUpdate refresh.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class RopeOutline : OutlineBase {

    public GameObject[] chains;
    public float width;
    public float endsOffset;
    LineRenderer line;

    const float Z_OFFSET = 0.1f;
    
    protected override void Init()
    {
        base.Init();
        line = GetComponent<LineRenderer>();
        line.SetWidth(width, width);
        // The vertex count is fixed here, so chains must not change length after Init.
        line.SetVertexCount(chains.Length);
    }
    
    public override void SwitchVisibility(bool visible)
    {
        // Disabling the component stops LateUpdate, so a hidden outline no longer updates its
        // points.
        enabled = visible;
        line.enabled = visible;
    }
    
    void LateUpdate()
    {
        UpdateLine();
    }

    void UpdateLine() 
    {
        if (chains != null && chains.Length > 1)
        {
            // Inner vertices sit on their chains; the two ends are set below.
            for (int i = 1; i < chains.Length - 1; i++)
            {
                line.SetPosition(i, chains[i].transform.position + new Vector3(0, 0, Z_OFFSET));
            }

            // The end is extended away from its neighbour by endsOffset times the segment. With
            // endsOffset 0.5, it reaches half a segment past the first chain.
            Vector3 dir = chains[0].transform.position - chains[1].transform.position;
            line.SetPosition(0, chains[0].transform.position + new Vector3(0, 0, Z_OFFSET) + dir * endsOffset);

            dir = chains[chains.Length - 1].transform.position - chains[chains.Length - 2].transform.position;
            line.SetPosition(chains.Length - 1, chains[chains.Length -1].transform.position + new Vector3(0, 0, Z_OFFSET) + dir * endsOffset);
        }
    }
}
