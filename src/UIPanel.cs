/*
 * Abstract show and hide contract for panels.
 */
using UnityEngine;

public abstract class UIPanel : MonoBehaviour
{
    public abstract void Show();
    public abstract void Hide();
}
