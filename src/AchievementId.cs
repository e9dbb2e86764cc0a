/*
 * Wraps one string identifier, taken from the second constructor argument.
 */
using UnityEngine;

public struct AchievementId {

    public readonly string value;

    public AchievementId(string defaultId, string androidId) {
        value = androidId;
    }
}
