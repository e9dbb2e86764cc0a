/*
 * Shows or hides movementArea. It starts hidden from Awake and is hidden again on any frame where
 * the partial pause is on while it is showing.
 */
using UnityEngine;

public class MovementPanel : MonoBehaviour
{

    public GameObject movementArea;
    public bool hidden = false;

    // Use this for initialization
    void Awake()
    {
        Hide();
    }

    public void Hide()
    {
        movementArea.gameObject.SetActive(false);
        hidden = true;
    }

    public void Show()
    {
        movementArea.gameObject.SetActive(true);
        hidden = false;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeManager.partialPause.On && !hidden)
            Hide();
    }
}
