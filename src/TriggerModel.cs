/*
 * Pairs a trigger name with its candidate story events; the list is stored as passed, not copied.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class TriggerModel {
    public readonly TriggerName name;
    public readonly List<StoryEventModel> variants;

    public TriggerModel(TriggerName name, List<StoryEventModel> variants) {
        this.name = name;
        this.variants = variants;
    }
}
