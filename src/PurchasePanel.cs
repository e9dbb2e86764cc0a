/*
 * Purchase offer panel: buy and restore hide the panel and then call the shop, while cancel only
 * hides it. Showing turns on the partial pause on behalf of this panel; hiding releases it 0.1
 * real seconds later, and OnDestroy strips the button listeners added in Awake.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class PurchasePanel : AnimatedUIPanel
{
    public Button buyButton;
    public Button cancelButton;
    public Button restoreButton;

    protected override void Awake()
    {
        base.Awake();
        buyButton.onClick.AddListener(() =>
        {
            Hide();
            DRADEROItemsShop.BuyItem(PurchaseItemType.UNLOCK_CHAPTER_ONE);
        });

        cancelButton.onClick.AddListener(() =>
        {
            Hide();
        });

        restoreButton.onClick.AddListener(() =>
        {
            Hide();
            DRADEROItemsShop.RestorePurchases();
        });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if(buyButton != null)
        {
            buyButton.onClick.RemoveAllListeners();
        }
        if (cancelButton != null)
        {
            cancelButton.onClick.RemoveAllListeners();
        }
        if (restoreButton != null)
        {
            restoreButton.onClick.RemoveAllListeners();
        }
        
    }

    public override void Show()
    {
        base.Show();
        TimeManager.partialPause.SetOnBy(this);
    }

    public override void Hide()
    {
        base.Hide();
        StartCoroutine(HideRoutine());
    }

    IEnumerator HideRoutine()
    {
        // A realtime wait, so the delay elapses even while the time scale is paused.
        yield return new WaitForSecondsRealtime(0.1f);
        TimeManager.partialPause.SetOffBy(this);
    }
}
