/*
 * Describes one level: its endings, triggers, collection items, availability test, ending handler,
 * default weapon and enemy name. The constructor fills defaults for null optional arguments. It
 * then appends every ending found among trigger variants to the endings list, so death counts
 * include trigger-made endings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelModel
{
    public readonly Level name;
    public readonly List<EndingModel> endings;
    public readonly List<TriggerModel> triggers;
    public readonly List<ItemName> collectionItems;
    public Func<Map<StoryEventName, bool>, bool> available;
    public readonly ItemType defaultWeapon;
    public readonly string enemyName;
    public Action<LevelSession, EndingModel> analyzeEnding;

    public LevelModel(Level name, List<EndingModel> endings, List<ItemName> itemWhiteList = null, List<TriggerModel> triggers = null,
        Func<Map<StoryEventName, bool>, bool> openedPrecondition = null, Action<LevelSession, EndingModel> endingTrigger = null, ItemType startWeaponType = null, string questLine = null)
    {
        this.name = name;
        this.endings = endings;
        this.collectionItems = itemWhiteList ?? new List<ItemName>();
        this.triggers = triggers ?? new List<TriggerModel>();
        this.available = openedPrecondition ?? (openedStoryEvents => true);
        this.analyzeEnding = endingTrigger ?? ((session, ending) => { });
        this.defaultWeapon = startWeaponType ?? ItemType.getByName(ItemName.AXE); 
        this.enemyName = questLine ?? "Vampire";

        // Must follow the triggers default; it appends to the endings list passed in, which is
        // stored without copying.
        AddEndingsFromTriggers();
    }

    private void AddEndingsFromTriggers()
    {
        triggers.ForEach(trigger =>
        {
            trigger.variants.ForEach(storyEvent =>
            {
                // Only EndingModel variants are added, with no duplicate check, so a variant
                // shared by two triggers is added twice.
                if (storyEvent is EndingModel)
                {
                    endings.Add(storyEvent as EndingModel);
                }
            });
        });
    }

    public int DeathQuantity()
    {
        // Includes trigger-made endings: one death ending passed in plus one death ending among
        // trigger variants counts 2.
        return endings.Where(x => x.isDeath).Count();
    }

    public int CollectionalItemsQuantity()
    {
        return collectionItems.Count;
    }

    public override string ToString()
    {
        return string.Format("[LevelModel] {0}", name);
    }
}
