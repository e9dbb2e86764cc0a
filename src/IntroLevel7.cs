/*
 * Opens the level by laying the viking down and immediately standing him up.
 */
using System;
using UnityEngine;

public class IntroLevel7 : MonoBehaviour
{
    private ChickenController chicken;

    void Awake()
    {
        chicken = FindObjectOfType<ChickenController>();
    }

    private void Start()
    {
        SceneManager.vikingControl.LieDown(true);
        
        // Declared before assignment so the lambda can refer to itself and unsubscribe, which
        // makes the handler run on the first onStandUp only.
        Action onStandUp = null;
        onStandUp = () =>
                    {
                        SceneManager.vikingControl.onStandUp -= onStandUp;
                    };

        SceneManager.vikingControl.onStandUp += onStandUp;
        SceneManager.vikingControl.StandUp();
    }
}
