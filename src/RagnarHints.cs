/// <summary>
/// On the first activation, plays the introduction dialog once; when it finishes, it sets the
/// RagnarIntroduced fact and saves game data. On later activations, it shows the active quest hint
/// if one is enabled, and otherwise plays the current Ragnar dialogue from the game state and saves
/// when that dialogue completes. Predict allows activation only when no character is thinking and
/// the companion is following.
/// </summary>
public class RagnarHints : ActivatableNPC
{
    public static string RAGNAR_INTRO_DIALOG = "ragnarIntroduction";

    protected override ActivationResult ActivateInternal()
    {
        if (LevelManager.ContainsFact(Fact.RagnarIntroduced))
        {
            RunHintOrRandomDialogue();

            return ActivationResult.Successful;
        }

        SceneManager.Dialogs.script.once(RAGNAR_INTRO_DIALOG, null, () => {
            LevelManager.SetFact(Fact.RagnarIntroduced, true, true, null);
            Singleton<GameDataManager>.Instance.Save();
        });

        return ActivationResult.Successful;
    }

    public override ActivationResult Predict()
    {
        return !ThinkingCharacter.somebodyThinkingNow && SceneManager.ragnar.following ? ActivationResult.Successful : ActivationResult.Failed;
    }

    private void RunHintOrRandomDialogue()
    {
        if (QuestManager.IsHintEnabled())
        {
            QuestManager.ShowActiveHint();
            return;
        }

        SceneManager.Dialogs.script.many(Singleton<GameDataManager>.Instance.gameState.GetCurrentRagnarDialogue(), null, null, () => 
        {
            Singleton<GameDataManager>.Instance.Save();
        });
    }
}
