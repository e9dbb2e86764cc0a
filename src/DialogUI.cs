/*
 * Coordinates one text cloud and one answers cloud for a conversation, chaining their animations
 * with promises. Open picks a sequence: after an answer is chosen, the other answers are cleared
 * first and then text and answers are prepared in an order that depends on the speaker; otherwise
 * both clouds are reset and then shown in turn. Bubble prefabs come from the pool by name and are
 * cached by the last name used, so a new prefab loads only when the name changes or when a new
 * speaker, an answer list or Close invalidates the cache.
 */
using UnityEngine;
using System;
using RSG;

public class DialogUI : MonoBehaviour
{
    /// <summary>
    /// Pause after the unchosen answers are removed, before the next text or answers appear.
    /// </summary>
    public const float DELAY_AFTER_REMOVE_NON_SELECTED_ANSWERS = 0.5f;
    public const float DELAY_AFTER_SHOWN_NEW_TEXT = 0.25f;

    /// <summary>
    /// Raised by EmptyClick, and only when a handler is assigned.
    /// </summary>
    public Action OnEmptyClick;

    const string INVALID_BUBBLE = "Invalid bubble";
    const string INVALID_CHARACTER = "Invalid character";

    [SerializeField]
    DialogTextBubble textBubble;
    [SerializeField]
    DialogAnswersBubble answerBubble;

    const string DEFAULT_TEXT_BUBBLE = "Cloud_Lev_1_Text";
    const string DEFAULT_ANSWER_BUBBLE = "Cloud_Lev_1_Answer";

    /// <summary>
    /// These start as INVALID_BUBBLE, so the first reset with any other name loads a prefab.
    /// </summary>
    string lastTextBubbleName = INVALID_BUBBLE;
    string lastAnswerBubbleName = INVALID_BUBBLE;

    string lastTalkingCharacterName = INVALID_CHARACTER;

    Transform talkingTarget;
    Transform answeringTarget;

    /// <summary>
    /// skippingAnimations is cleared at each Open and set by SkipAnimations; animating stays true
    /// from Open until its chain finishes.
    /// </summary>
    public bool skippingAnimations = false;
    public bool animating = false;

    void InvalidateDialogBubbles()
    {
        lastTextBubbleName = INVALID_BUBBLE;
        lastAnswerBubbleName = INVALID_BUBBLE;
    }

    IPromise HideNonSelectedAnswers(DialogAnswer selectedAnswer = null)
    {
        if(answerBubble != null)
        {
            return answerBubble.HideAnswersExcept(selectedAnswer)
                .Then(() =>
                {
                    return TimeManager.Wait(DELAY_AFTER_REMOVE_NON_SELECTED_ANSWERS);
                });
        }
        return Promise.Resolved();
    }

    public void Open(string text, DialogAnswer[] answers,string textBubbleName, string answerBubbleName, bool skippable,string talkingCharacterName, DialogAnswer selectedAnswer = null)
    {
        StopAllCoroutines();

        gameObject.SetActive(true);

        // A new speaker invalidates both cached names, so both clouds are reloaded and pick up the
        // current talking and answering targets.
        if(talkingCharacterName!=lastTalkingCharacterName)
        {
            InvalidateDialogBubbles();
            lastTalkingCharacterName = talkingCharacterName;
        }

        // if has answers - invalidate
        if(answers.Length>0)
        {
            InvalidateDialogBubbles();
        }

        skippingAnimations = false;
        animating = true;

        if(selectedAnswer!=null)
        {
            // we are selected one of the answers
            // let's destroy all other answers first
            // and then show new answers and text
            // 1) hide
            // 2) create text / set text
            // 3) resize text
            // 4) show
            // 5) show answers
            HideNonSelectedAnswers(selectedAnswer)
                .Then(() =>
                {
                    // For "Sigurd" the answers are rebuilt before the text with no pause; for any
                    // other speaker the text comes first, then a 0.25 s wait, then the answers.
                    if(talkingCharacterName == "Sigurd")
                    {
                        // this logic for choises scene

                        return PrepareAnswers(answerBubbleName,answers)
                            .Then(() =>
                            {
                                return PrepareText(textBubbleName, text, talkingCharacterName);
                            });
                    } else
                    {
                        return PrepareText(textBubbleName, text, talkingCharacterName)
                            .Then(() =>
                            {
                                return TimeManager.Wait(DELAY_AFTER_SHOWN_NEW_TEXT);
                            })
                            .Then(() =>
                            {
                                return PrepareAnswers(answerBubbleName, answers);
                            });
                    }                    
                })
                .Then(() =>
                {
                    // This runs only if the whole chain succeeds; a rejection anywhere leaves
                    // animating true.
                    animating = false;
                })
                .Done();
        } else
        {
            // Without a chosen answer both clouds are reset before either is shown, so a name
            // change swaps both prefabs before any text appears.
            ResetTextBubble(textBubbleName)
                .Then(() =>
                {
                    return ResetAnswerBubble(answerBubbleName);
                })
                .Then(() =>
                {
                    return ShowTextBubble(text, talkingCharacterName);
                })
                .Then(() =>
                {
                    return ShowAnswerBubble(answers);
                })
                .Then(()=>
                {
                    animating = false;
                })
                .Done();
        }
        
    }

    IPromise PrepareText(string textBubbleName, string text, string talkingCharacterName)
    {
        return ResetTextBubble(textBubbleName)
            .Then(() =>
            {
                return ShowTextBubble(text, talkingCharacterName);
            });
    }

    IPromise PrepareAnswers(string answerBubbleName, DialogAnswer[] answers)
    {
        // An empty answer list hides the answers cloud instead of loading one.
        if (answers.Length == 0)
        {
            return answerBubble.Hide();
        }
        return ResetAnswerBubble(answerBubbleName)
            .Then(() =>
            {
                return ShowAnswerBubble(answers);
            });
    }

    public void SkipAnimations()
    {
        skippingAnimations = true;
    }

    IPromise ShowTextBubble(string text, string talkingCharacterName)
    {
        if (textBubble == null)
        {
            return Promise.Resolved();
        } else
        {
            // A bubble already initialised swaps its text with 0.1 s fades instead of repeating
            // the first-time setup.
            if(textBubble.used)
            {
                // with change text        
                return textBubble.ChangeText(text, 0.1f);
            }
            // Init -> HideText -> (pause 2 frames) -> InstantFit -> ShowText
            textBubble.Init(text, CharacterDialogColors.GetTextColor(talkingCharacterName));
            // Alpha 0 keeps the freshly set text invisible during the frame waits and the fit.
            textBubble.text.ChangeAlpha(0);
            return TimeManager
                .WaitForEndOfFrame()
                .Then(TimeManager.WaitForEndOfFrame)
                .Then(() =>
                {
                    textBubble.InstantFit();
                })
                .Then(() =>
                {
                    return textBubble.ShowFirstTime(talkingCharacterName);
                });
        }
    }

    IPromise ShowAnswerBubble(DialogAnswer[] answers)
    {
        // The cloud is shown only for a non-empty list; "Sigurd" is passed so the answers cloud
        // takes that character's colors.
        if (answerBubble != null && answers != null && answers.Length> 0)
        {
            answerBubble.Init(answers);
            return  answerBubble.Show("Sigurd");
        } else
        {
            return Promise.Resolved();
        }
    }

    IPromise CloseImmediately()
    {
        GameAgent.PrintPendingPromises();
        gameObject.SetActive(false);
        answerBubble.Hide();
        textBubble.Hide();

        // Returns a resolved promise at once; the bubble Hide promises above are not awaited.
        return Promise.Resolved();
    }   

    IPromise CloseWithSelectedAnswer(DialogAnswer selectedAnswer)
    {
        // Sequence: the unchosen answers go and 0.5 s passes, the answers cloud closes, the text
        // cloud closes, then this object is deactivated.
        return HideNonSelectedAnswers(selectedAnswer)
            .Then(() =>
            {
                return answerBubble.Hide();
            })
            .Then(() =>
            {
                return textBubble.Hide();
            })
            .Then(() =>
            {
                gameObject.SetActive(false);
            });
    }

    IPromise CloseDefault()
    {
        answerBubble.Hide();
        textBubble.Hide();

        // The two hides above are not awaited; instead the object is deactivated after a fixed 1 s
        // wait.
        return TimeManager.Wait(1f)
            .Then(() =>
            {
                gameObject.SetActive(false);
            });
    }   

    public IPromise Hang(DialogAnswer selectedAnswer)
    {
        // Keeps the chosen answer visible and closes the text cloud; Unhang brings back all
        // answers, reopens the text cloud through Show with no character name and fades the text
        // in.
        return HideNonSelectedAnswers(selectedAnswer)
            .Then(() =>
            {
                return textBubble.Hide();
            });
    }

    public IPromise Unhang()
    {
        return answerBubble.ShowAllAnswers()
            .Then(() =>
            {
                return textBubble.Show();
            })
            .Then(() =>
            {
                return textBubble.ShowText();
            });
    }

    public IPromise Close(bool immediately, DialogAnswer selectedAnswer = null)
    {   
        // Invalidating here makes the next Open load fresh bubble prefabs.
        InvalidateDialogBubbles();

        if (immediately)
        {
            return CloseImmediately();
        } else
        {
            if(selectedAnswer!=null)
            {
                return CloseWithSelectedAnswer(selectedAnswer);
            } else
            {
                return CloseDefault();
            }
        }
    }    

    public void SetTalkingTarget(Transform target)
    {
        // The target reaches a bubble only when ResetTextBubble loads a new one; a bubble already
        // loaded keeps its old Target.
        talkingTarget = target;
        if(Singleton<LevelManager>.Instance.levelModel.name != Level.Tavern)
        {
        }
    }

    public void SetAnsweringTarget(Transform target)
    {
        answeringTarget = target;
        if (Singleton<LevelManager>.Instance.levelModel.name != Level.Tavern)
        {
        }
    }
       
    IPromise ResetTextBubble(string textBubbleName)
    {
        // The old bubble is destroyed only once a replacement has loaded. The cached name is the
        // argument as passed, so null and "" count as different names even though both load the
        // default.
        if (lastTextBubbleName != textBubbleName)
        {
            DialogTextBubble newTextBubble = LoadBubble<DialogTextBubble>(textBubbleName, DEFAULT_TEXT_BUBBLE);
            if (newTextBubble != null && textBubble != null)
            {
                Destroy(textBubble.gameObject);
            }
            textBubble = newTextBubble;
            textBubble.Target = talkingTarget;
            lastTextBubbleName = textBubbleName;
        }
        return Promise.Resolved();
    }

    IPromise ResetAnswerBubble(string answerBubbleName)
    {
        if (lastAnswerBubbleName != answerBubbleName)
        {
            var newAnswerBubble = LoadBubble<DialogAnswersBubble>(answerBubbleName, DEFAULT_ANSWER_BUBBLE);
            if (newAnswerBubble != null && answerBubble != null)
            {
                Destroy(answerBubble.gameObject);
            }
            answerBubble = newAnswerBubble;
            answerBubble.Target = answeringTarget;
            lastAnswerBubbleName = answerBubbleName;
        }
        return Promise.Resolved();
    }

    public void EmptyClick()
    {
        if (OnEmptyClick != null)
        {
            OnEmptyClick();
        }
    }

    T LoadBubble<T>(string name, string defaultName) where T : DialogBubble
    {
        // Example: an empty name for a text bubble becomes Cloud_Lev_1_Text and is fetched as
        // "Dialogs/Bubbles/Cloud_Lev_1_Text".
        name = string.IsNullOrEmpty(name) ? defaultName : name;
        GameObject dialog = PoolManager.GetGameObject("Dialogs/Bubbles/" + name);
        T bubble = dialog.GetComponent<T>();
        // Passing false keeps the prefab's local layout under this object; as the last sibling it
        // is drawn above earlier children in the UI.
        bubble.transform.SetParent(transform,false);
        bubble.transform.SetAsLastSibling();
        return bubble;
    }

    public void Skip()
    {
        DialogManager.Skip();
    }
}
