/*
 * Registers its GameObject with LevelManager under name. By default the name is the object's name
 * plus its position.
 */
using UnityEngine;

public class LinkSaver : MonoBehaviour 
{
    public string name = "default";

    void Awake()
    {
        if (name == "default") {
            name = gameObject.name + " at " + transform.position;
        }
        Singleton<LevelManager>.Instance.linkedGameObjects.Add(name, gameObject);
    }
}
