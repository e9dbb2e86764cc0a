/*
 * Diagnostic that destroys its own object in Awake and logs how lookups, references and null
 * checks behave right afterwards.
 */
using UnityEngine;

public class TestDestroy : MonoBehaviour {

    public void Awake()
    {
        var name = gameObject.name;
        var go = gameObject;
        var script = this;

        // Unity defers Destroy to the end of the frame, so the object still exists for the logs
        // below. SetActive(false) then keeps it out of lookups that return only active objects.
        Destroy(gameObject);

        gameObject.SetActive(false);

        var go2 = FindObjectOfType<TestDestroy>();
        Debug.Log("Testing destroy: ");
        Debug.Log(go2);
        Debug.Log(go2 == null);
        if (go2 != null)
        {
            Debug.Log(go2.gameObject);
            Debug.Log(go2.gameObject == null);
        }

        var go3 = GameObject.Find(name);

        Debug.Log(go3);
        Debug.Log(go3 == null);
        Debug.Log(go);
        if (go != null)
            Debug.Log("link");//ie. still linked
        else
            Debug.Log("unlink");

        Debug.Log(go == null);
        Debug.Log(script);
        Debug.Log(script == null);
        Debug.Log(go.activeSelf);
    }
}
