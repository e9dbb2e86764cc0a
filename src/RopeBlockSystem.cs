/*
 * Couples two ropes through a balance value. Each frame the balance rises at upSpeed while
 * freeRope is heavy and falls at downSpeed otherwise, clamped to [minBalance, maxBalance]. The
 * charged rope is shortened and the free rope lengthened by the balance, measured from their
 * lengths at Start. The fake rope renderer is offset by the same amount. The balance and both
 * start lengths are saved.
 */
using UnityEngine;

public class RopeBlockSystem : DieWithGloryScript
{
    [System.Serializable]
    class BlockState : ScriptState
    {
        public float balance;
        public float downRopeStartLength;
        public float upRopeStartLength;
    }

    public float minBalance;
    public float maxBalance;

    public float downSpeed;
    public float upSpeed;
    public bool jumpOffOnMaxBalance;
    public Rope chargedRope;
    public RopeRenderer fakeRope;
    public Rope freeRope;

    private float downRopeStartLength;
    private float upRopeStartLength;

    public float CurrentBalance { get; private set; }

    //*********************************************************

    public override void Start()
    {
        base.Start();
        if (chargedRope != null)
        {
            downRopeStartLength = chargedRope.ropeLength;
        }

        if (freeRope != null)
        {
            upRopeStartLength = freeRope.ropeLength;
        }
    }

    //*********************************************************

    void Update()
    {
        if (freeRope.isHeavy)
        {
            // For example, upSpeed 2 at 60 fps adds about 0.033 per frame; with start lengths 5
            // and 3 and a balance of 1, both ropes end up 4 long.
            CurrentBalance += upSpeed * Time.deltaTime;
        }
        else
        {
            CurrentBalance -= downSpeed * Time.deltaTime;
        }

        // Clamping after the step keeps a long frame from pushing the balance past either bound.
        CurrentBalance = Mathf.Clamp(CurrentBalance, minBalance, maxBalance);

        if (chargedRope != null)
        {
            chargedRope.ropeLength = downRopeStartLength - CurrentBalance;
        }

        if (freeRope != null)
        {
            freeRope.ropeLength = upRopeStartLength + CurrentBalance;
        }

        if (fakeRope != null)
        {
            fakeRope.RopeOffset(CurrentBalance);
        }        
    }

    //*********************************************************

    public override ScriptState SaveToState()
    {
        return new BlockState()
        {
            balance = CurrentBalance,
            downRopeStartLength = downRopeStartLength,
            upRopeStartLength = upRopeStartLength
        };
    }

    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as BlockState;

        if(state != null)
        {
            CurrentBalance = state.balance;
            // Restoring the start lengths keeps later lengths computed from the same base as
            // before saving.
            upRopeStartLength = state.upRopeStartLength;
            downRopeStartLength = state.downRopeStartLength;
        }
    }

    //*********************************************************
}
