/*
 * Toggles a disguise by showing or hiding its parts, records the worn flag as a level fact, and
 * saves and restores that flag.
 */
using UnityEngine;

public class Costume : Ability
{

    public GameObject[] costumeParts;

    public bool IsWeared
    {
		get;
		private set;
    }

    public void Change()
    {
        IsWeared = !IsWeared;
        LevelManager.SetFact(Fact.CostumeIsWorn, IsWeared, false);
        Use(IsWeared);
    }

    private void Use(bool wear)
	{
		for (int i = 0; i < costumeParts.Length; i++)
		{
			costumeParts[i].SetActive(wear);
		}
	}


	public override ScriptState SaveToState()
	{
		return new CostumeState { isWeared = IsWeared };
    }


    protected override void LoadFromState(ScriptState scriptState)
    {
        var state = scriptState as CostumeState;
        // A state of any other type is ignored; loading also does not set the CostumeIsWorn fact,
        // which only Change sets.
        if (state != null)
        {
            IsWeared = state.isWeared;
            Use(IsWeared);
        }
    }

    [System.Serializable]
    class CostumeState : ScriptState
    {
		public bool isWeared;
    }
}
