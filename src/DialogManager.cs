/*
 * Runs branching dialogs defined in JSON. Dialog files are text resources named after the active
 * scene, with a shared "common" file as fallback; each file is parsed once and cached. A dialog is
 * walked state by state from "start". RunDialog sets the shared static state and callbacks and
 * returns a promise, which Close resolves and Interrupt rejects. LoadDialog shows the current
 * state through the dialog UI, and GoTo applies a node's results and then follows its "goto"
 * target. Properties resolve through input-specific, conditional and localized variants before the
 * plain key, and player input arrives through OnContinue behind a cooldown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RSG;
using SimpleJSON;
using UnityEngine;
using Object = UnityEngine.Object;

public static class DialogManager
{
	public static bool dialogsDisabled = false;

	/// <summary>
	/// Parsed files keyed by file name. A file is loaded on first request and kept across later
	/// scenes, since Reset does not clear it.
	/// </summary>
	public static Dictionary<string, JSONNode> dialogFiles = new Dictionary<string, JSONNode>();

	public static DialogVariationType currentDialogVariation;

	public static JSONNode currentDialog;

	public static string currentDialogName;

	public static string currentState;

	public static string currentDialogFileName;

	/// <summary>
	/// Installed by LoadAnswers for each shown state and cleared by Close, Interrupt and Reset;
	/// OnContinue invokes it.
	/// </summary>
	public static Action onContinue;

	public static event Action<string,string> onStartTalking;

	public static event Action<string> onStartAnswering;

	public static event Action<string> onResultEvent;

	public static event Action<JSONNode> onResultNodeEvent;

	public static event Action<string> onDialogStarted;

	public static event Action onDialogEnded;

	private static Action<string> onResult;

	/// <summary>
	/// The promise RunDialog hands out for the running dialog. Close resolves it and sets it to
	/// null, while Interrupt rejects it.
	/// </summary>
	private static Promise dialog;

	/// <summary>
	/// Shared by WaitUntilDialogHanged and Hang. After each hang finishes it is resolved and
	/// replaced, so later waiters wait for the next hang.
	/// </summary>
	private static Promise hanging;

	private static Action after;

	public static Func<string, bool> conditionChecker;

	public static string talkingCharacterName;

	public static bool initiated = false;

	/// <summary>
	/// Restarted by RunDialog; while it runs, OnContinue ignores input.
	/// </summary>
	public static Cooldown continueAction = new Cooldown(0.6f);

	public static JSONNode State
	{
		get
		{
			if (currentDialog == null)
			{
				return null;
			}

			return currentDialog[currentState];
		}
	}

	public static string StateIDPrefix
	{
		get
		{
			if (currentDialog == null)
			{
				return null;
			}

			// For file "common", dialog "intro" and state "start" this gives "common/intro/start",
			// the base of the localization keys.
			return $"{currentDialogFileName}/{currentDialogName}/{currentState}";
		}
	}

	public static bool NowInDialog()
	{
		return currentDialog != null;
	}

	public static bool NowInLockingDialog()
	{
		if (currentDialog == null)
		{
			return false;
		}

		return currentDialog["lockControls"].Value == "true";
	}

	private static JSONNode GetDialogFromFile(string dialogName, string fileName)
	{
		// A missing resource returns null without caching anything, so the load is tried again on
		// every later request.
		if (!dialogFiles.ContainsKey(fileName))
		{
			var resourcePath = $"Dialogs/{fileName}";
			var data = Resources.Load(resourcePath) as TextAsset;
			if (data == null)
			{
				return null;
			}

			dialogFiles.Add(fileName, JSON.Parse(data.text));
		}

		var node = dialogFiles[fileName][dialogName];
		return node;
	}

	public static JSONNode GetDialog(string dialogName)
	{
		// The scene's file is tried under the scene name as is, but currentDialogFileName records
		// it lowercased. On a miss the "common" file is used.
		var fileName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		var n = GetDialogFromFile(dialogName, fileName);
		if (n != null)
		{
			currentDialogFileName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.ToLower();
			return n;
		}

		currentDialogFileName = "common";
		return GetDialogFromFile(dialogName, "common");
	}

	public static IPromise WaitUntilDialogFinished()
	{
		if (dialog == null)
		{
			return Promise.Resolved();
		}

		return dialog;
	}

	public static IPromise RunDialog(string dialogName, Action<string> onResult = null,
		Func<string, bool> conditionChecker = null, Action after = null,
		DialogVariationType dialogVariationType = DialogVariationType.DEFAULT)
	{
		if (dialogsDisabled)
		{
			return Promise.Rejected(new Exception("Dialogs are disabled"));
		}

		// Starting a dialog while another is open closes the old one immediately.
		if (currentDialog != null)
		{
			Debug.Log("Closing previous dialog");
			Close(true).Done();
		}

		currentDialogName = dialogName;
		currentDialog = GetDialog(dialogName);
		currentDialogVariation = dialogVariationType;

		// This is only logged; State is then null, so LoadDialog logs and returns without opening
		// any UI.
		if (currentDialog == null)
		{
			Debug.LogError("Cannot load dialog: " + dialogName);
		}

		Debug.LogFormat("Running dialog: {0}", dialogName);
		if (NowInLockingDialog())
		{
			onDialogStarted?.Invoke(dialogName);
		}

		// Every dialog starts at the state named "start".
		currentState = "start";
		DialogManager.onResult = onResult;
		DialogManager.after = after;
		DialogManager.conditionChecker = conditionChecker;

		LoadDialog();
		continueAction.StartCooldown();

		// A promise still set here is logged and then replaced by the new one.
		if (dialog != null)
		{
			Debug.LogError("Extra dialog");
		}

		dialog = new Promise();
		return dialog.WithName("Dialog: " + dialogName);
	}

	/// <summary>
	/// An array is joined line by line; a string is split on newlines. Each line is trimmed either
	/// way, e.g. "  Hi\n  there " becomes "Hi\nthere".
	/// </summary>
	public static string BuildText(JSONNode textNode)
	{
		if (textNode is JSONArray)
		{
			return string.Join("\n", textNode.AsArray.Children.Select(line => line.Value.Trim()).ToArray()).Trim();
		}

		return string.Join("\n", textNode.Value.Split('\n').Select(line => line.Trim()).ToArray()).Trim();
	}

	private static string GetText(JSONNode state, string suffix, string idPrefix)
	{
		// Whatever "mobileText" yields is preferred, and "text" is the fallback. Each lookup tries
		// the property plus the variation suffix before the plain property.
		var desktopText = GetProperty(state, "mobileText", suffix, idPrefix);
		var mobileText = GetProperty(state, "text", suffix, idPrefix);
		var txt = desktopText != null ? desktopText : mobileText;
		return BuildText(txt);
	}

	public static bool CheckConditionNodeByKey(JSONNode node, String key,
		Func<string, bool> conditionChecker, bool defaultResult = true)
	{
		// With no key the result is defaultResult. With a key but no checker, a checker that
		// always answers false is used, so the static conditionChecker is skipped, though scene
		// DialogCondition objects are still consulted first.
		var conditionKeyIfExists = (string) node[key];

		if (conditionKeyIfExists != null && conditionChecker == null)
		{
			conditionChecker = x => false;
		}

		if (conditionKeyIfExists == null)
		{
			return defaultResult;
		}

		return CheckCondition(conditionKeyIfExists, conditionChecker);
	}

	public static DialogAnswer[] LoadAnswers()
	{
		if (State == null)
		{
			return null;
		}

		var buttons = new List<DialogAnswer>();
		var buttonCount = 0;
		// Answer IDs use the position in the JSON array, hidden answers included, so an answer
		// keeps its ID whatever else is visible.
		var answers = State["answers"].Children.ToList();

		var IDPrefix = StateIDPrefix + "/answers";
		for (int i = 0; i < answers.Count; i++)
		{
			JSONNode answer = answers[i];
			string answerID = IDPrefix + "/" + i;
			if (!CheckConditionNodeByKey(answer, "visibleIf", conditionChecker))
			{
				continue;
			}

			var gameObject = PoolManager.GetGameObject("UI/Answer");
			var childComponent = gameObject.GetComponent<DialogAnswer>();
			childComponent.Init(answer, answerID);
			buttons.Add(childComponent);
			buttonCount++;
		}

		// With no visible answers, a first press skips running UI animations and a later press
		// applies the state's own result and goto. With answers, a press only skips animations,
		// and an answer button makes the choice.
		if (buttonCount == 0)
		{
			onContinue = () =>
			{
				if (Singleton<UIManager>.Instance.DialogUI.animating)
				{
					Singleton<UIManager>.Instance.DialogUI.SkipAnimations();
				}
				else
				{
					GoTo(State);
				}
			};
		}
		else
		{
			onContinue = () =>
			{
				if (Singleton<UIManager>.Instance.DialogUI.animating)
				{
					Singleton<UIManager>.Instance.DialogUI.SkipAnimations();
				}
			};
		}

		// A locking dialog with "delay" closes itself after that many seconds, scheduled again
		// each time answers load.
		if (currentDialog != null && NowInLockingDialog() && currentDialog["delay"] != null)
		{
			var delay = currentDialog["delay"].AsFloat;
			SceneManager.gameAgent.StartCoroutine(CloseDialogAfterTime(delay));
		}

		return buttons.ToArray();
	}

	private static string StateString()
	{
		return currentState;
	}

	public static void LoadDialog(DialogAnswer selectedAnswer = null)
	{
		if (State == null)
		{
			Debug.Log("Null dialog state: " + StateString());
			return;
		}

		talkingCharacterName = (String) State["avatar"];
		// A state with "instant" shows no text; that node is run at once through GoTo, which may
		// chain on to further states.
		var instantNode = GetProperty(State, "instant");
		if (instantNode != null)
		{
			onStartTalking(talkingCharacterName, currentState);
			GoTo(instantNode, true, selectedAnswer);
			return;
		}

		var text = GetText(State, currentDialogVariation.GetStringValue(), StateIDPrefix);
		var buttons = LoadAnswers();
		// A bubble prefab set on the state overrides the dialog-wide one.
		var textBubblePrefab = State["textBubble"];
		if (string.IsNullOrEmpty(textBubblePrefab))
		{
			textBubblePrefab = currentDialog["textBubble"];
		}

		var answerBubblePrefab = State["answerBubble"];
		if (string.IsNullOrEmpty(answerBubblePrefab))
		{
			answerBubblePrefab = currentDialog["answerBubble"];
		}

		answerBubblePrefab = "V_Answer";
		if (talkingCharacterName == "Sigurd")
			textBubblePrefab = "V_Text";
		// Controls lock only in a locking dialog whose state offers fewer than two answers.
		var lockControls = State["answers"].Count < 2 && NowInLockingDialog();
		onStartTalking?.Invoke(talkingCharacterName, currentState);
		onStartAnswering?.Invoke("Sigurd");

		Singleton<UIManager>.Instance.DialogUI.Open(text, buttons, textBubblePrefab, answerBubblePrefab, lockControls,
			State["avatar"], selectedAnswer);
	}

	public static IEnumerator CloseDialogAfterTime(float time)
	{
		yield return SceneManager.gameAgent.StartCoroutine(
			CoroutineUtilities.WaitForRealTime(time)
		);

		// Default arguments give an animated close that resolves the dialog promise.
		Close().Done();
	}

	public static string GetInputStrategyPostfix()
	{
		// Gives the suffix for input-specific keys, e.g. "text" becomes "textKeyboard"; an unknown
		// strategy yields an empty suffix, so the lookup becomes the plain key.
		var strategy = InputManager.InputStrategy;
		if (strategy is KeyboardInputSourceStrategy)
		{
			return "Keyboard";
		}
		else if (strategy is VirtualButtonsInputSourceStrategy)
		{
			return "VirtualButtons";
		}
		else if (strategy is SwipeTapInputSourceStrategy)
		{
			return "Touch";
		}

		return string.Empty;
	}

	private static JSONNode GetInputDependentProperty(JSONNode node, string property, string id)
	{
		var irp = property + GetInputStrategyPostfix();

		if (id != null)
		{
			// A localization entry at id/key wins over the JSON value, and an empty string counts
			// as no entry.
			var localized = LocalizationManager.Localized($"{id}/{irp}");
			if (localized != string.Empty)
			{
				return localized;
			}
		}

		return node[irp];
	}

	private static JSONNode GetConditionalProperty(JSONNode node, string property, string id)
	{
		// Reads key+"If" as a list of {if, then} variants, and the first whose "if" holds supplies
		// "then". For example, if only the second variant of "textIf" holds, the localization key
		// is id/textIf/1/then. When no variant holds it logs and returns null, so GetProperty
		// falls back to the plain key.
		var conditionalProperty = property + "If";
		node = node[conditionalProperty];
		if (node == null)
			return null;
		var variants = node.Children.ToList();
		var conditionNode = variants.FirstOrDefault(variant =>
		{
			var satisfied = CheckCondition(variant["if"]);
			Debug.LogFormat("Checking condition: \"{0}\" = {1}", variant["if"], satisfied);
			return satisfied;
		});
		if (conditionNode == null)
		{
			Debug.LogError($"ConditionNode is null: {node}, {property}");
			Debug.LogFormat("Current conditions: {0}",
				Object.FindObjectOfType<DialogTavern>()?.GetCurrentConditions().ExtToString());
			return null;
		}

		var index = variants.IndexOf(conditionNode);
		conditionalProperty += "/" + index + "/then";

		if (id != null)
		{
			var localized = LocalizationManager.Localized($"{id}/{conditionalProperty}");
			if (localized != string.Empty)
			{
				return localized;
			}
		}

		return conditionNode["then"];
	}

	/// <summary>
	/// A DialogCondition in the scene with a matching key takes precedence. Otherwise the given
	/// checker is used, or else the static one, and with neither the result is false.
	/// </summary>
	public static bool CheckCondition(string condition, Func<string, bool> checker = null)
	{
		var dconditions = Object.FindObjectsOfType<DialogCondition>();
		var conditionNode = dconditions.FirstOrDefault(dc => dc.key == condition);
		if (conditionNode != null)
		{
			return conditionNode.GetComponent<Condition>().Satisfied();
		}

		checker = checker ?? conditionChecker;
		return checker != null && checker(condition);
	}

	/// <summary>
	/// The lookup order is input-specific variant, conditional variant, then plain key; the first
	/// two check localization first when an id is given.
	/// </summary>
	public static JSONNode GetProperty(JSONNode node, string property, string id = null)
	{
		var result = GetInputDependentProperty(node, property, id);
		if (result != null)
		{
			return result;
		}

		result = GetConditionalProperty(node, property, id);
		if (result != null)
		{
			return result;
		}

		return node[property];
	}

	public static JSONNode GetProperty(JSONNode node, string property, string suffix, string id)
	{
		// For example, property "text" with a variation suffix tries "text"+suffix first, then
		// "text".
		var desktop = GetProperty(node, property + suffix, id);
		if (desktop == null)
			desktop = GetProperty(node, property, id);
		return desktop;
	}

	public static void ProcessResult(JSONNode node)
	{
		// A single "result" is handled before the "results" entries, which follow in array order.
		var result = GetProperty(node, "result");
		if (result != null)
		{
			HandleResult(result);
		}

		var results = GetProperty(node, "results");
		if (results != null)
		{
			results.Children.ToList().ForEach(HandleResult);
		}
	}

	public static void ProcessGoTo(JSONNode answer, bool load = true, DialogAnswer answerButton = null)
	{
		if (answer == null)
		{
			return;
		}

		Debug.LogFormat("ProcessGoTo {0}", answer);

		var goTo = GetProperty(answer, "goto")
			.Value;
		// "close", "hang" and "nothing" are reserved, and any other value is a state name. With
		// load false the state changes without being shown, which Skip relies on.
		if (goTo == "close")
		{
			Close(selectedAnswer: answerButton).Done();
		}
		else if (goTo == "hang")
		{
			Hang(answerButton);
		}
		else if (goTo == "nothing")
		{
		}
		else
		{
			currentState = goTo;
			if (load)
			{
				LoadDialog(answerButton);
			}
		}
	}

	public static void GoTo(JSONNode answer, bool load = true, DialogAnswer answerButton = null)
	{
		if (answer == null)
		{
			return;
		}

		// Results fire before the goto, so listeners hear them before the next state loads or the
		// dialog closes.
		ProcessResult(answer);
		ProcessGoTo(answer, load, answerButton);
	}

	private static void HandleResult(JSONNode result)
	{
		// Each result goes to the per-dialog callback, then the string event, then the node event.
		var value = result.Value;
		if (onResult != null)
			onResult(value);
		if (onResultEvent != null)
			onResultEvent(value);
		if (onResultNodeEvent != null)
			onResultNodeEvent(result);
	}

	public static void Skip()
	{
		// States with fewer than two answers are passed through unseen. The first state with a
		// real choice is then shown, and a null state means the walk has left the dialog.
		while (State != null && State["answers"].Count < 2)
		{
			var from = currentState;
			GoTo(State, false);
			// A close, hang or nothing keeps the state until the dialog UI is done with it.
			if (currentState == from) return;
		}

		if (State != null)
		{
			LoadDialog(null);
		}
	}

	public static IPromise WaitUntilDialogHanged()
	{
		if (hanging == null)
		{
			hanging = new Promise();
		}

		return hanging;
	}


	public static IPromise Hang(DialogAnswer selectedAnswer = null)
	{
		// The hanging promise is resolved only after the UI finishes hanging, and a fresh one then
		// takes its place.
		Singleton<UIManager>.Instance.DialogUI.Hang(selectedAnswer)
			.Then(() =>
			{
				hanging.Resolve();
				hanging = new Promise();
			});

		return hanging;
	}

	public static IPromise Unhang()
	{
		return Singleton<UIManager>.Instance.DialogUI.Unhang();
	}

	public static IPromise Close(bool immediately = false, DialogAnswer selectedAnswer = null)
	{
		onContinue = null;
		if (currentDialog == null)
		{
			return Promise.Resolved();
		}

		// After the UI close finishes, the dialog promise resolves and Reset clears the state.
		// Listeners then get onStartTalking(null, null) and onDialogEnded, then after runs with no
		// dialog open, and last the session data is collected.
		return Singleton<UIManager>.Instance.DialogUI.Close(immediately, selectedAnswer)
			.Then(() =>
			{
				if (dialog != null)
				{
					dialog.Resolve();
					dialog = null;
				}

				Reset();

				onStartTalking?.Invoke(null, null);
				onDialogEnded?.Invoke();

				if (after != null)
				{
					after();
				}

				Singleton<LevelManager>.Instance.CollectPermanentSessionData();
			});
	}

	public static void Interrupt()
	{
		onContinue = null;
		if (currentDialog == null)
		{
			return;
		}

		// Unlike Close, this rejects the dialog promise, resets at once rather than after the UI
		// closes, and fires neither onDialogEnded nor after.
		Singleton<UIManager>.Instance.DialogUI.Close(true).Done();
		dialog.Reject(new Exception("Dialog was interrupted"));
		Reset();
	}

	public static void OnSceneLoad()
	{
		// The first scene load runs Init once; later loads only reset the dialog state, keeping
		// cached files and subscriptions.
		if (!initiated)
		{
            Init();
        }
        else
		{
            Reset();
        }

    }

    private static void Reset()
    {
        currentDialog = null;
        currentDialogName = null;
        currentDialogVariation = DialogVariationType.DEFAULT;
        currentState = null;
        onContinue = null;
    }

    private static void Init()
    {
        initiated = true;

        // Ties the partial pause to NowInLockingDialog.
        TimeManager.partialPause.OnIf(NowInLockingDialog);

        // Starting a checkpoint load interrupts any open dialog.
        Singleton<LevelManager>.Instance.OnCheckPointStartLoad += () => { Interrupt(); };
    }

    public static void OnContinue()
	{
		// Input during the cooldown is dropped; otherwise whatever LoadAnswers installed runs.
		if (continueAction.OnCooldown())
		{
			return;
		}

		if (onContinue != null)
		{
			onContinue();
		}
	}
}
