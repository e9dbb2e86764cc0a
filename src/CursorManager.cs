/*
 * Shows a hand cursor, or a pressed-hand cursor while the left button is held, only when the
 * selected input strategy is the virtual buttons. Textures load once, on the first scene load.
 */
using UnityEngine;

[Prefab("CursorManager", true)]
public class CursorManager : Singleton<CursorManager>
{
    bool inited = false;
    
    private Texture2D baseCursor;
    private Texture2D mouseDownCursor;

    Texture2D currentCursor;

    private void Init()
    {
        // Later scene loads return here, so the textures are loaded only once.
        if(inited) return;

        inited = true;

        baseCursor = Resources.Load<Texture2D>("UI/Cursor/Hand");
        mouseDownCursor = Resources.Load<Texture2D>("UI/Cursor/HandDown");
        // Applies the cursor right away rather than waiting for the next frame.
        Update();
    }

    public void OnSceneLoaded()
    {
        Init();
    }

    void Update()
    {
        // A null cursor falls back to the system cursor for any input type other than
        // the virtual buttons (the directional pad).
        Texture2D targetCursor = null;

        if(Singleton<GameDataManager>.Instance.GetSelectedInputStrategy().InputName == InputSourcesName.VirtualButtonsInput)
        {
            targetCursor = Input.GetMouseButton(0) ? mouseDownCursor :  baseCursor;
        }

        // Cursor.SetCursor is called only when the chosen texture changes, not every frame.
        if(targetCursor != currentCursor)
        {
            currentCursor = targetCursor;
            Cursor.SetCursor(currentCursor, Vector2.zero, CursorMode.Auto);
        }
    }
}
