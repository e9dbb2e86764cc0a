/*
 * Rate prompt that locks the viking controls while shown and unlocks them only once the hide
 * animation ends; rating opens the app rating and then hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsPanel : AnimatedUIPanel
{
    [SerializeField]
    Button rateButton;
    [SerializeField]
    Button cancelButton;

    public override void Show()
    {
        base.Show();

        SceneManager.vikingControl.LockControlsBy(this);
    }

    public override void OnHideAnimationDone()
    {
        base.OnHideAnimationDone();
        SceneManager.vikingControl.UnlockControls(this);
    }

    private void OnEnable()
    {
        // Paired with OnDisable, so re-enabling the panel never stacks duplicate listeners.
        rateButton.onClick.AddListener(RateAction);
        cancelButton.onClick.AddListener(Hide);
    }

    private void OnDisable()
    {
        rateButton.onClick.RemoveListener(RateAction);
        cancelButton.onClick.RemoveListener(Hide);
    }

    void RateAction()
    {
        ApplicationController.RateApp();
        Hide();
    }
}
