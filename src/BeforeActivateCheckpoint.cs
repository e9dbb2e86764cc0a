/*
 * Saves a checkpoint just before an Activatable activates, using its local and/or remote
 * before-activate events. A save happens only when the result passed to the event is in
 * acceptableResults, and forced is handed on to OnCheckPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class BeforeActivateCheckpoint : MonoBehaviour {
    
    public Activatable activatable;
    public bool beforeLocalActivate = true;
    public bool beforeRemoteActivate = false;
    /// <summary>
    /// Defaults to every ActivationResult value, so an unedited list makes each result trigger a
    /// save.
    /// </summary>
    public List<ActivationResult> acceptableResults = Enum.GetValues( typeof(ActivationResult) ).Cast<ActivationResult>().ToList();
    public bool forced = false;

    void Start () {
        if ( beforeLocalActivate ) {
            activatable.beforeActivate += ( result ) => {
                if ( acceptableResults.Contains( result ) ) {
                    LevelManager.Instance.OnCheckPoint( "Activating " + activatable.gameObject.name, forced );
                }
            };
        }
        if ( beforeRemoteActivate ) {
            activatable.beforeRemoteActivate += ( result ) => {
                if ( acceptableResults.Contains( result ) ) {
                    LevelManager.Instance.OnCheckPoint( "Activating " + activatable.gameObject.name, forced );
                }
            };
        }
    }
}
