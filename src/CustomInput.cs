/*
 * Holds virtual input axes as boxed float or bool values in a static map that other code sets and
 * reads, and passes one-shot actions to subscribers of onActionTriggered. Reading an unset axis
 * first stores 0 or false for it, and Reset drops every stored value.
 */
using UnityEngine;
using System;

public static class CustomInput {
	private static Map<InputAxises, object> axises = new Map<InputAxises, object>();

	public static float GetAxis(InputAxises axis) {
		if(!axises.ContainsKey(axis)) {
			axises.Add(axis, 0);
		}
		// The value is read back by parsing its text, so a float stored by SetAxis returns
		// unchanged.
		return Single.Parse(axises[axis].ToString());
	}

	public static bool GetBoolAxis(InputAxises axis) {
		if(!axises.ContainsKey(axis)) {
			axises.Add(axis, false);
		}
		// A float stored under this axis converts to true when it is nonzero.
		return Convert.ToBoolean(axises[axis]);
	}

	public static void SetAxis(InputAxises axis, float value) {
		if(!axises.ContainsKey(axis)) {
			axises.Add(axis, 0);
		}
		axises[axis] = value;
	}

	public static void SetAxis(InputAxises axis, bool value) {
		if(!axises.ContainsKey(axis)) {
			axises.Add(axis, false);
		}
		axises[axis] = value;
	}

	public static event Action<InputActionInfo> onActionTriggered;
	public static void PerformAction(InputAxises action, Vector2? position = null)
	{
		var info = new InputActionInfo(action, position);
		if(onActionTriggered != null) onActionTriggered(info);
	}

	public static void Reset() {
		axises = new Map<InputAxises, object>();
	}
}
