/*
 * Caged pet that blows out the burning torch after a countdown and escapes once its cage opens;
 * all of this is frozen during partial pause.
 */
using System;
using UnityEngine;

public class WindPet : ScriptWithState<WindPet.WindPetState>
{
    [Serializable]
    public class WindPetState : ScriptState
    {
        public bool readyToEscape = false;
        public bool escaped = false;
        public float remainingTimeBeforeBlow = float.PositiveInfinity;
    }

    Animator animator;

    public float timeBeforeBlow = 10f;
    Torch torch;
    Swarm swarm;

    public override void Start()
    {
        animator = GetComponent<Animator>();
        torch = FindObjectOfType<Torch>();
        swarm = FindObjectOfType<Swarm>();

        base.Start();
    }

    void Update()
    {
        if (!TimeManager.partialPause.On)
        {
            // Example: lighting the torch with the countdown at infinity gives min(inf, 10) = 10,
            // so the blow comes about 10 s later. The min keeps a running countdown from
            // restarting.
            if (!state.escaped && torch.Burning && !animator.GetBool("WantBlow"))
            {
                state.remainingTimeBeforeBlow =
                    Mathf.Min(state.remainingTimeBeforeBlow, timeBeforeBlow);
            }
            state.remainingTimeBeforeBlow -= Time.deltaTime;

            // Escape takes priority over blowing. On the second floor the countdown keeps falling,
            // and the blow fires as soon as that fact is gone.
            if (state.readyToEscape)
                Escape();
            else if (state.remainingTimeBeforeBlow < 0 
                && !LevelManager.ContainsFact(Fact.OnSecondFloor))
                Blow();
        }

        animator.speed = TimeManager.partialPause.On ? 0 : 1;
    }

    void Blow()
    {
        animator.SetBool("WantBlow", true);
        // Reset to infinity, so the countdown restarts only once WantBlow is cleared and the torch
        // is burning.
        state.remainingTimeBeforeBlow = float.PositiveInfinity;
    }

    void OnBlowingStart()
    {
        torch.Extinguish();

        GetComponent<WindPetSound>().Blow();
    }

    void OnBlowingEnd()
    {
        animator.SetBool("WantBlow", false);
    }


    public void OnCageOpened()
    {
        state.readyToEscape = true;
    }


    void Escape()
    {
        state.escaped = true;

        animator.SetBool("Escape", true);
    }

    void OnEscapeEnd()
    {
        animator.SetBool("Running", true);
    }

    void OnRunEnd()
    {
        animator.SetBool("Crashed", true);

        swarm.Worry();
    }

}
