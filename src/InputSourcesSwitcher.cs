/*
 * Builds one pooled toggle in a shared toggle group for each input source strategy except the
 * sample source. Each toggle is labelled with the strategy name and starts on if it matches the
 * saved selection. Switching a toggle on stores and saves that strategy as the new selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputSourcesSwitcher : MonoBehaviour
{
    void Start()
    {
        Singleton<GameDataManager>.Instance.InputSourceStrategies.ForEach(strategy =>
        {
            if (strategy.InputName != InputSourcesName.SampleInputSource)
            {
                AddStoryEventSwitcher(strategy);
            }
        });
    }
  
    void Update()
    {
    }

    void AddStoryEventSwitcher(InputSourceStrategy strategy)
    {
        var toggle = PoolManager.GetGameObject("UI/InputVariationToggle");
        // Passing false drops the pooled object's world position, so it lays out inside this UI
        // parent.
        toggle.transform.SetParent(transform, false);
        toggle.transform.Find("Label").GetComponent<Text>().text = strategy.InputName.ToString();

        // The shared ToggleGroup keeps at most one toggle on, so turning one on turns the previous
        // one off.
        toggle.GetComponent<Toggle>().group = GetComponent<ToggleGroup>();

        Debug.Log("Selected Input Source Name = " + Singleton<GameDataManager>.Instance.appState.selectedInputSourceName);

        // isOn is set before the listener is added, so the initial selection does not trigger
        // another save.
        toggle.GetComponent<Toggle>().isOn = Singleton<GameDataManager>.Instance.appState.selectedInputSourceName == strategy.InputName;

        toggle.GetComponent<Toggle>().onValueChanged.AddListener(value =>
        {
            // Only the toggle that turns on saves; the one switched off by the group is ignored.
            if (value)
            {
                Singleton<GameDataManager>.Instance.SetSelectedInputStrategy(strategy.InputName);
                Singleton<GameDataManager>.Instance.Save();
            }
        });
    }
}
