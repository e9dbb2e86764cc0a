/*
 * Scales a RectTransform, also in edit mode, through context-menu commands. FixSize records the
 * current rect size as the baseline, Recalculate sets localScale to the current size divided by
 * that baseline, and Restore sets the scale back to one. Example: baseline 100x50 and rect 200x50
 * give a scale of (2, 1).
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIMeshScaler : MonoBehaviour
{
	private RectTransform rectTransform;
	public Vector2 baseSize;

	private void Start () 
	{
		rectTransform = GetComponent<RectTransform>();
		// An unset baseSize starts at one; a size stored by FixSize is kept.
		if (baseSize == Vector2.zero) baseSize = Vector2.one;
	}
	
	private void Update () 
	{
	}

	[ContextMenu("FixSize")]
	public void FixSize()
	{
		baseSize = rectTransform.rect.size;
	}

	[ContextMenu("Recalculate")]
	public void Recalculate()
	{
		rectTransform.localScale = new Vector2(rectTransform.rect.size.x / baseSize.x, rectTransform.rect.size.y / baseSize.y);
	}

	[ContextMenu("Restore")]
	public void Restore()
	{
		rectTransform.localScale = Vector2.one;
	}
}
