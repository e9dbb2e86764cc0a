/// <summary>
/// Analytics event names. Purchases and Levels are sent by member name; the others by their string,
/// whose original text can't be recovered from the files.
/// </summary>
public enum CustomEventName
{
    Purchases,
    Levels,
    [StringValue("story_event_opened")]
    StoryEventOpened,
    [StringValue("fact")]
    Fact,
    [StringValue("item_pick")]
    ItemPick
}
