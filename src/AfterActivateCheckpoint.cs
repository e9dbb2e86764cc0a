/*
 * Subscribes in Start to an Activatable's local and/or remote after-activate events. When the
 * reported result equals activationResult, it saves a checkpoint one frame later.
 */
using System.Collections;

using UnityEngine;

public class AfterActivateCheckpoint : MonoBehaviour {

    public Activatable activatable;
    public bool afterLocalActivate = true;
    public bool afterRemoteActivate = false;
    public ActivationResult activationResult = ActivationResult.Successful;

    void Start () {
        if ( afterLocalActivate ) {
            activatable.afterActivate += ( result ) => {
                if ( result == activationResult )
                    StartCoroutine( SaveAfterOneFrame() );
            };
        }
        if ( afterRemoteActivate ) {
            activatable.afterRemoteActivate += ( result ) => {
                if ( result == activationResult )
                    StartCoroutine( SaveAfterOneFrame() );
            };
        }
    }

    IEnumerator SaveAfterOneFrame () {
        // The save runs on the next frame rather than inside the activation event handler.
        yield return null;
        LevelManager.Instance.OnCheckPoint( "Activated " + activatable.gameObject.name, false );
    }
}
