using UnityEngine;

// The kettle's spout: each pour takes a tar drop from the pool and lets it fall from here. The
// drop returns itself to the pool after its splash (Tar.RemoveTar).
public class TarSpawner : MonoBehaviour
{
    // The pool path follows the "Environment/LevelN/..." layout of the other spawned objects.
    private const string TAR_PATH = "Environment/Level1/Tar";

    public void SpawnTar()
    {
        GameObject tar = PoolManager.GetGameObject(TAR_PATH);
        tar.transform.position = transform.position;
        tar.transform.rotation = transform.rotation;

        // A reused drop is still kinematic from its last splash.
        var body = tar.GetComponent<Rigidbody2D>();
        body.isKinematic = false;
        body.velocity = Vector2.zero;
    }
}
