/*
 * One-time action that makes the viking smile, ignoring the returned promise.
 */
using UnityEngine;
using System;

public class SingleSigurdSmile : SingleActionBase {

    protected override void Action () {
		SceneManager.vikingControl.Smile();
	}
}
