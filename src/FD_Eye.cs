using UnityEngine;

public class FD_Eye : MonoBehaviour
{
    public GameObject target;

    void Start()
    {
    }
    
    void Update()
    {
        // Aims at the target's local position, which matches a world point only when the target
        // has no parent.
        transform.LookAt(target.transform.localPosition);
    }        
}
