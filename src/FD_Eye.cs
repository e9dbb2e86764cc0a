using UnityEngine;

public class FD_Eye : MonoBehaviour
{
    public GameObject target;

    void Start()
    {
    }
    
    void Update()
    {
        // Aims at the target's world position, whether or not the target
        // has a parent.
        transform.LookAt(target.transform.position);
    }        
}
