/*
 * Tap marker that animates only when the game is neither paused nor partially paused; the clip's
 * end event returns the object to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapPositionPointerUI : MonoBehaviour
{
    public void FireTapAnimation()
    {
        if(!TimeManager.partialPause.On && !TimeManager.isPaused)
        {
            GetComponent<Animator>().Play("tap_animation");
        }
    }

    void FinishAnimationEvent()
    {
        PoolManager.ReturnGameObject(this.gameObject);
    }
    
}
