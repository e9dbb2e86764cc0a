/*
 * Sets up the level dialog so that conditions are checked against level facts. runDialog fills in
 * the local ConditionChecker whenever the caller passes none. A condition passes if it names a
 * fact that is present, or if it is "not " followed by a fact that is absent. Awake subscribes to
 * result-node events and OnDestroy unsubscribes.
 */
using System;
using UnityEngine;
using SimpleJSON;
using RSG;
using HoraceEngine;

public class DialogLevel5 : Dialog
{
   public override void Awake()
   {
      base.Awake();
      DialogManager.onResultNodeEvent += OnResultNode;
   }

   protected void OnDestroy()
   {
      DialogManager.onResultNodeEvent -= OnResultNode;
   }

   private void OnResultNode(JSONNode result)
   {
   }

   public override IPromise runDialog(string key, Action<string> onResult = null, Func<string, bool> conditionChecker = null, Action after = null)
   {
      // The ?? keeps a checker the caller supplies and uses the fact-based one only when it is
      // null.
      return base.runDialog(key, onResult, conditionChecker ?? ConditionChecker, after);
   }

   private bool CorrectFactAffirmation(string condition)
   {
      return LevelManager.ContainsFact(condition);
   }

   private bool CorrectFactNegation(string condition)
   {
      // For "not PipeFounded", Substring(4) gives "PipeFounded", so the condition passes when that
      // fact is absent.
      return condition.StartsWith("not ") && !LevelManager.ContainsFact(condition.Substring(4));
   }

   private bool ConditionChecker(string condition)
   {
      if (CorrectFactAffirmation(condition)) return true;
      if (CorrectFactNegation(condition)) return true;

      return false;
   }
}
