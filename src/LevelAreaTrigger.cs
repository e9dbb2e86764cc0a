/*
 * While the SceneManager.viking object stays inside an active zone, that zone switches its listed
 * zones on or off by enabling or disabling all their child colliders. An inactive zone ignores the
 * object, because its own colliders are disabled and its flag is cleared.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class LevelAreaTrigger : MonoBehaviour {
    public List<LevelAreaTrigger> areasToEnable = new List<LevelAreaTrigger>();
    public List<LevelAreaTrigger> areasToDisable = new List<LevelAreaTrigger>();
    
    private bool isActive = true;

    // Use this for initialization
    void Start () {
    }
		
	// Update is called once per frame
	void LateUpdate () {
    }

    void OnTriggerStay2D(Collider2D other) {
        var gameObject = other.gameObject;

        if(isActive && gameObject.Equals(SceneManager.viking)) {
            EnterArea();
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (isActive) {
        }
    }

    private void EnterArea() {
        foreach(var area in areasToEnable) {
            area.SwitchAreaActive(true);
        }

        foreach(var area in areasToDisable) {
            area.SwitchAreaActive(false);
        }
    }

    public void SwitchAreaActive(bool active) {
        // Only a real change touches the colliders, so the repeated calls made on every stay step
        // do no extra work.
        if (isActive != active) {
            isActive = active;
            gameObject.GetComponentsInChildren<Collider2D>().ToList().ForEach(c => c.enabled = active);
        }
    }
}
