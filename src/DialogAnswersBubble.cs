/*
 * Holds a dialog bubble's answer buttons. Init clears the previous answers and reparents the given
 * ones under answersRoot. The answers can then be dimmed except the chosen one, or all shown
 * again, and each of these returns an already resolved promise so callers can chain.
 */
using RSG;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DialogAnswersBubble : DialogBubble
{
	public Text text;

	private DialogAnswer[] answers;

	[SerializeField]
	private Transform answersRoot;

	public void Init(DialogAnswer[] answers)
	{
	    ClearAnswers();

		for (var i = 0; i < answers.Length; i++)
		{
			answers[i].transform.SetParent(answersRoot, false);
		}

		this.answers = answers;
	}

    public IPromise HideAnswersExcept(DialogAnswer answer)
    {
        answers.ToList().ForEach(a =>
        {
            if (a != answer)
            {
                a.Hide();
            }
        });

        return Promise.Resolved();
    }

    public IPromise ShowAllAnswers()
    {
        answers.ToList().ForEach(a =>
        {
            a.Show();
        });

        return Promise.Resolved();
    }

    public void ClearAnswers()
    {
        // Destroy takes effect at the end of the frame, so old answers stay under answersRoot
        // until then.
        foreach (Transform t in answersRoot)
            Destroy(t.gameObject);
    }

    protected override void OnHide()
    {
        base.OnHide();

        ClearAnswers();
    }
}
