/*
 * Gives every scene MeshRenderer that uses the renderer's shared material a new copy of that
 * material, so later changes to the copy leave the original untouched.
 */
using UnityEngine;
using System.Linq;
using System;

public static class SharedMaterialChanger {
	public static void ChangeSharedMaterial(Renderer renderer) {
		var oldSharedMaterial = renderer.sharedMaterial;
		var newSharedMaterial = new Material(oldSharedMaterial);
		UnityEngine.Object.FindObjectsOfType<MeshRenderer>().ToList().ForEach(mr => {
			if(mr.sharedMaterial == oldSharedMaterial) mr.sharedMaterial = newSharedMaterial;
		});
	}
}
