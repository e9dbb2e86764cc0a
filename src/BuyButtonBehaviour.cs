/*
 * Keeps a purchase button only in the Tavern and only while chapter one is not bought. It hides
 * during dialogs, shows again after them, opens the purchase panel on click, and destroys itself
 * once the chapter-one unlock succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyButtonBehaviour : MonoBehaviour
{
    public Button button;

    private void Awake()
    {
        if (Singleton<LevelManager>.Instance.CurrentLevel == Level.Tavern &&
            !Singleton<GameDataManager>.Instance.appState.IsChapterBuyed(GameChapter.CHAPTER_ONE))
        {
            DialogManager.onDialogStarted += HideWhenDialog;
            DialogManager.onDialogEnded += Show;

            button.onClick.AddListener(UIManager.Instance.PurchasePanel.Show);

            DRADEROItemsShop.onItemBuy += DestroyWhenLevelsBuyed;
            
        }
        else
        {
            // Destroying here still runs OnDestroy, where removing handlers that were never added
            // has no effect.
            Destroy(gameObject);
        }
    }

    protected void OnDestroy()
    {
        DialogManager.onDialogStarted -= HideWhenDialog;
        DialogManager.onDialogEnded -= Show;

        DRADEROItemsShop.onItemBuy -= DestroyWhenLevelsBuyed;

        button.onClick.RemoveAllListeners();
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }

    private void DestroyWhenLevelsBuyed(PurchaseItemType purchase, PurchaseResult result)
    {
        if (result == PurchaseResult.SUCCESS && purchase == PurchaseItemType.UNLOCK_CHAPTER_ONE)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The dialog name is ignored, so any dialog hides the button.
    /// </summary>
    private void HideWhenDialog(string dialog)
    {
        Hide();
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

}
