using UnityEngine;

public class Paralax : MonoBehaviour
{
    public Transform cam;
    Vector3 CamPos = new Vector3(0, 0, 0);
    Vector3 LayerPos = new Vector3(0, 0, 0);
    Vector3 ParalaxPosition = new Vector3(0, 0, 0);

    void Start()
    {
        LayerPos = this.transform.position;
    }

    void Update()
    {
        CamPos = cam.transform.position;
        // The layer's x is offset from its own start x against the camera, moving opposite to the
        // camera one to one; y and z stay fixed.
        ParalaxPosition = new Vector3(LayerPos.x - CamPos.x, LayerPos.y, LayerPos.z);

        this.transform.position = ParalaxPosition; 
    }

}
