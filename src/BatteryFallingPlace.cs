/*
 * Extends the falling place so that showing it also forces the opacity changer transparent, and
 * hiding it releases that.
 */
using UnityEngine;

public class BatteryFallingPlace : FallingPlace
{
	public SwitchingOpacityChanger opacityChanger;

	public override void Show()
	{
		base.Show();
		opacityChanger.forcedTransparent = true;
	}

	public override void Hide()
	{
		base.Hide();
		opacityChanger.forcedTransparent = false;
	}
}
