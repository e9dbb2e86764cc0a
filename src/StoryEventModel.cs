/*
 * Pairs a story event name with an optional description that defaults to empty; ToString returns
 * only the name.
 */
using SimpleJSON;
using UnityEngine;

public class StoryEventModel {
    public readonly StoryEventName name;
    public readonly string description;

    public StoryEventModel(StoryEventName name, string description="") {
        this.name = name;
        this.description = description;
    }

    public override string ToString() {
        return name.ToString();
    }
}
