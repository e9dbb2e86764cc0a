/*
 * Builds a quest from a JSON node. The questId string is parsed into QuestName, and each string in
 * the questHints array becomes a QuestHint whose told flag starts false.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using System;

[Serializable]
public class QuestHint {
    private string hintDialogueName;
    public bool isHintTold = false;

    public QuestHint(string key)
    {
        hintDialogueName = key;
    }

    public string HintDialogueName
    {
        get { return hintDialogueName; }
    }
}

[Serializable]
public class QuestItem {
    public const string QUEST_ID_KEY = "questId";
    public const string QUEST_HINTS_KEY = "questHints";
    public const string START_QUEST_KEY = "startQuest";
    private QuestName questId;
    public List<QuestHint> hints = new List<QuestHint>();
    public bool completed = false;

    public QuestItem(JSONNode questNode)
    {
        questId = Extensions.EnumValue<QuestName>(questNode[QUEST_ID_KEY].Value);

        JSONNode hintsForQuest = questNode[QUEST_HINTS_KEY];
        // Without a questHints key, hints stays empty.
        if (hintsForQuest != null)
        {
            // Each array child's Value becomes one hint key, in order; ["a","b"] gives two hints,
            // and repeated keys give repeated hints.
            var hintsKeys = hintsForQuest.AsArray.Children.Select(id => id.Value).ToList();
            hints = new List<QuestHint>();
            foreach (var hintKey in hintsKeys)
            {
                hints.Add(new QuestHint(hintKey));
            }
        }
    }

    public QuestName QuestId
    {
        get { return questId; }
    }
}
