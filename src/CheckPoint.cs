/*
 * Reports this checkpoint's name to LevelManager when an object on the Character layer enters its
 * 2D trigger. With once set, only the first such entry counts.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour 
{
    public bool once = false;
    public bool used = false;
    public string name = "start";

    void OnTriggerEnter2D(Collider2D col) 
    {
        if (once && used) {
            return;
        }
        if (LayerMask.LayerToName(col.gameObject.layer) == "Character")
        {
            Singleton<LevelManager>.Instance.OnCheckPoint(name, false);
            used = true;
        }
    }
}
