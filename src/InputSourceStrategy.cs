using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Abstract input source strategy, which determines the TouchKit gestures in different scene parts and adds the object (Gameobject or Script) with different features to scene.
/// Every strategy should add the appropreate recognizers and behaviours
/// </summary>
public abstract class InputSourceStrategy
{
    #region Protected fields
    protected Camera uiCamera;
    protected TKTapRecognizer tapRecognizer;
    protected Vector2 desiredMoveDirection;
    #endregion

    #region Private Fields
    private InputSourcesName inputName;
    #endregion

    #region Public fields
    public Dictionary<PlayerHandlerName, List<TKAbstractGestureRecognizer>> recognizersForStrategy;
    #endregion

    /// <summary>
    /// Fills recognizersForStrategy; runs after the tap recognizer and any subclass recognizers
    /// exist, so the lists it builds hold live instances rather than nulls.
    /// </summary>
    protected abstract void SetupRecognizersForHandlersData();

    #region Properties
    /// <summary>
    /// Gets the name of the input.
    /// </summary>
    /// <value>The name of the input.</value>
    public InputSourcesName InputName { get; protected set; }
    #endregion

    protected InputSourceStrategy()
    {
    }

    /// <summary>
    /// Configures the input sources. Don't forgot to call base method in inheritant classes 
    /// </summary>
    public virtual void ConfigureInputSources()
    {
        // Throws if no object named "UICamera" is in the scene; the camera is needed to hit-test
        // UI buttons in screen space.
        uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
        // Must precede SetupRecognizersForHandlersData, which places tapRecognizer into the
        // handler lists.
        AddActionGestureRecognizer();
        SetupRecognizersForHandlersData();
    }

    #region Protected methods
    /// <summary>
    /// Adds the action touch recognizer.
    /// </summary>
    protected void AddActionGestureRecognizer()
    {
        // The tap recognizer is shared by every handler list of a strategy, so adding a listener
        // to it affects all states that use it.
        tapRecognizer = new TKTapRecognizer(0.25f, 1f);
        tapRecognizer.gestureRecognizedEvent += (r) => {
            // Taps over menu or inventory buttons are dropped so a UI press never also acts in the
            // game world.
            if (InputManager.InputHandler != null && !IsTappedOnUIButtons(r.startTouchLocation()))
            {
                InputManager.InputHandler.HandleTapInPosition(InputName, r.startTouchLocation());
            }
        };
        TouchKit.addGestureRecognizer(tapRecognizer);
    }

    /// <summary>
    /// Removes the gesture recognizers in Touchkit.
    /// </summary>
    protected virtual void RemoveGestureRecognizers()
    {
        if (tapRecognizer != null)
        {
            TouchKit.removeGestureRecognizer(tapRecognizer);
        }
    }

    #endregion

    /// <summary>
    /// Used in Update to check for additional input before InputHandler handles it
    /// </summary>
    public virtual void HandleInputsOnUpdate() 
    { 
    }

    /// <summary>
    /// Replaces every TouchKit recognizer with the set listed for the handler; a handler with no
    /// entry leaves no recognizers active, so taps and touches are ignored in that state.
    /// </summary>
    public virtual void ChangeRecognizersForPlayerHandler(PlayerHandlerName handlerName)
    {
        var needfulRecognizers = new List<TKAbstractGestureRecognizer>();
        if (recognizersForStrategy.ContainsKey(handlerName))
        {
            needfulRecognizers.AddRange(recognizersForStrategy[handlerName]);
        }
        // The movement panel is hidden on every handler change, including for the virtual joystick
        // source.
        Singleton<UIManager>.Instance.MovementPanel.Hide();
        // Clears all recognizers, not only this strategy's, so recognizers added elsewhere are
        // also removed.
        TouchKit.removeAllGestureRecognizers();
        foreach (var currRec in needfulRecognizers)
        {
            TouchKit.addGestureRecognizer(currRec);
        }
    }

    #region Helper methods

    /// <summary>
    /// Checks if tap position is over button on UI
    /// </summary>
    /// <returns>true if tap is over one of elements in array, else false</returns>
    /// <param name="tapPosition">Position of tap, where position.z axis value should be 0</param>
    protected bool IsTappedOnUIButtons(Vector2 tapPosition)
    {
        // Without a menu panel no tap counts as a UI press, and the inventory panel is not checked
        // either.
        if (Singleton<UIManager>.Instance.MenuPanel == null)
        {
            return false;
        }
        return IsTappedOverUIElement(Singleton<UIManager>.Instance.MenuPanel.pauseButton, tapPosition) ||
            IsTappedOverUIElement(Singleton<UIManager>.Instance.MenuPanel.soundButton, tapPosition) ||
            IsTappedOverUIElement(Singleton<UIManager>.Instance.MenuPanel.restartButton, tapPosition) ||
            IsTappedOverUIElement(Singleton<UIManager>.Instance.MenuPanel.mapButton, tapPosition) ||
            IsTappedOverUIElement(Singleton<UIManager>.Instance.feedbackButton, tapPosition) ||
            IsTappedOverUIElement(Singleton<UIManager>.Instance.MenuPanel.exitButton, tapPosition) ||
            IsTappedOverInventoryButton(tapPosition);
    }

    private bool IsTappedOverUIElement(GameObject go, Vector2 tapPosition)
    {
        if (go == null)
        {
            return false;
        }
        // Inactive buttons are ignored so hidden controls don't swallow taps at their old
        // rectangle.
        return go.activeSelf && RectTransformUtility.RectangleContainsScreenPoint(go.GetComponent<RectTransform>(), tapPosition, uiCamera);
    }

    private bool IsTappedOverInventoryButton(Vector2 tapPosition)
    {
        // Every direct child of the inventory panel counts as a button.
        var buttons = Singleton<UIManager>.Instance.InventoryPanel.transform.Children().Select(transform => transform.gameObject).ToList();
        return buttons.Any(go => go.activeSelf && RectTransformUtility.RectangleContainsScreenPoint(go.GetComponent<RectTransform>(), tapPosition, uiCamera));
    }
    #endregion

}
