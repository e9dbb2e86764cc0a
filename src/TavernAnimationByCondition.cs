/// <summary>
/// Inspector entry pairing an animation trigger key with the condition that selects it.
/// </summary>
[System.Serializable]
public class TavernAnimationByCondition 
{
	public string animationTriggerKey;
	public Condition condition;
}
