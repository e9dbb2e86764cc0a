/*
 * Sets the alpha of every child mesh's material each frame from the distance to
 * SceneManager.viking, mapping MinOpacityDistance to 0 and MaxOpacityDistance to 1.
 */
using UnityEngine;

public class GroupOpacityChanger : MonoBehaviour  {
    public float MaxOpacityDistance;
    public float MinOpacityDistance;

    private Material[] groupMaterials;

    void Awake() {
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        groupMaterials = new Material[renderers.Length];
        for (int i = 0; i < renderers.Length; i++) {
            groupMaterials[i] = renderers[i].material;
        }
    }

    void Update() {
        float dist = Vector2.Distance(transform.position, SceneManager.viking.transform.position);
        // Example: Min 2, Max 6 and a distance of 4 give 0.5; distances outside the range give
        // values beyond 0 to 1.
        float alpha = (dist - MinOpacityDistance) / (MaxOpacityDistance - MinOpacityDistance);
        SetGroupAlpha(alpha); 
    }

    void SetGroupAlpha(float alpha) {
        for (int i = 0; i < groupMaterials.Length; i++) {
            groupMaterials[i].ChangeAlpha(alpha);
        }
    }
}
